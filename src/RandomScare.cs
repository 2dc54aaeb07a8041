using UnityEngine;

/// <summary>
/// On the player body. The flags are static so any script can read or set them; when
/// teleportBackTrigger is set, the player is put back where it stood when the scene started.
/// </summary>
public class RandomScare : MonoBehaviour {

	public static bool randomScareInProgress;
	public static bool teleportBackTrigger;

	protected Vector3 startPosition;

	void Start () {
		startPosition = transform.position;
	}

	void Update () {
		if(teleportBackTrigger){
			teleportBackTrigger = false;
			transform.position = startPosition;
		}
	}
}
