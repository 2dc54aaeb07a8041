/*
 * One-shot trigger: the first collider to enter switches the camera to skybox rendering, swaps the
 * Level object for Outside and sets the music flags.
 */
using UnityEngine;

public class StationExitTrigger : MonoBehaviour 
{
	protected bool triggerOnce;

	void OnTriggerEnter(Collider hit)
	{
		if(!triggerOnce)
		{
			Camera.main.clearFlags = CameraClearFlags.Skybox;
			Camera.main.farClipPlane = 2000;

			GameObject.Find("Level").SetActive(false);
			GameObject.Find("Outside").SetActive(true);
			MusicControl.musicDown = true;
			MusicControl.musicUp = false;
			triggerOnce = true;
		}
	}
}
