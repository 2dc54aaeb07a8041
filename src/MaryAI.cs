using UnityEngine;

/// <summary>
/// Mary, kept back while a door blocks her way.
/// </summary>
public class MaryAI : MonoBehaviour {

	public bool blocked;
}
