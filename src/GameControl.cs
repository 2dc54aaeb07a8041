using UnityEngine;

/// <summary>
/// On the Game Manager: whether the Challenge Chamber has been unlocked.
/// </summary>
public class GameControl : MonoBehaviour {

	public bool hellmodeUnlocked;
}
