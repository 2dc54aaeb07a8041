using UnityEngine;

/// <summary>
/// The Room 304 ritual; showOnce is set once it has been seen.
/// </summary>
public class RitualTrigger : MonoBehaviour {

	public bool showOnce;
}
