/*
 * Runs a one-time blackout when the player walks into this trigger: it enables blocker and
 * elevator door colliders, shakes and flashes the camera, switches off the ceiling lamps and saves
 * a Level3Scare flag.
 */
using UnityEngine;

public class LightsOff : MonoBehaviour 
{
	public bool lightsOffTrigger;

	protected bool showOnce;

	public AudioClip lightsShock;

	void OnTriggerEnter (Collider other)
	{
		if (other.transform.name == "ThePlayer02") 
		{
			// showOnce latches after the first run, so re-entering the trigger does nothing; when
			// lightsOffTrigger is false, this instance never reacts.
			if (showOnce == false && lightsOffTrigger == true) 
			{
				showOnce = true;

				GameObject.Find ("LightsOff Blocker 01").transform.GetComponent<Collider> ().enabled = true;

				GameObject.Find ("LightsOff Blocker 02").transform.GetComponent<Collider> ().enabled = true;

				AudioSource.PlayClipAtPoint (lightsShock, transform.position);

				GameObject.Find ("Elevator Door").transform.GetComponent<Collider> ().enabled = true;

				Camera.main.transform.FindChild ("Light").GetComponent<Light> ().enabled = false;

				Camera.main.GetComponent<Shake> ().shakeAmount = 0.08f;

				Camera.main.GetComponent<Shake> ().shake = 0.2f;

				CameraFade2.StartAlphaFade (Color.white, true, 0.5f, 0);

				HeartRate.heartShock = true;

				// Only direct children of "Lights" named "Ceiling Lamp" are visited. Each one
				// needs the Pivot and Lamp children and an AudioSource on Lamp, or FindChild
				// returns null and the loop throws.
				foreach (Transform lightAreas in GameObject.Find ("Lights").transform) 
				{
					if (lightAreas.name == "Ceiling Lamp") 
					{
						lightAreas.FindChild ("Pivot").FindChild ("Lamp").FindChild ("Point light").gameObject.SetActive (false);

						lightAreas.FindChild ("Pivot").FindChild ("Lamp").FindChild ("Spot light").gameObject.SetActive (false);

						lightAreas.FindChild ("Pivot").FindChild ("Lamp").FindChild ("$$$DUMMY.lamp").FindChild ("Line151").gameObject.SetActive (false);

						lightAreas.FindChild ("Pivot").FindChild ("Lamp").GetComponent<AudioSource> ().Stop ();
					}
				}

				// Stored in PlayerPrefs, so the flag outlives this scene.
				PlayerPrefs.SetInt ("Level3Scare", 1);
			}
		}
	}
}
