/*
 * Update polls exitOpen. The first time it is true, audio plays and the elevator's On light
 * replaces the Off light. This happens once only, even if Open toggles exitOpen back.
 */
using UnityEngine;

public class ExitBarBlocker : MonoBehaviour {

	public bool exitOpen;
	protected bool playOnce;
		
	void Update () 
	{
		if (exitOpen == true && playOnce == false)
		{
		GetComponent<AudioSource>().Play();
		transform.parent.FindChild("Elevator").FindChild("On").FindChild("Point light").GetComponent<Light>().enabled = true;
		transform.parent.FindChild("Elevator").FindChild("Off").FindChild("Point light").GetComponent<Light>().enabled = false;
		playOnce = true;
		}
	}
	
	public void Open ()
	{
	exitOpen = !exitOpen;
	}
}
