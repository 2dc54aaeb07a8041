/*
 * Puts the player on the train while alive. Entering the trigger locks the door, starts the
 * leaving animation, parents the player to the train and turns the music down; leaving the trigger
 * only clears onTrain.
 */
using UnityEngine;

public class LockTrain : MonoBehaviour 
{
	void OnTriggerEnter (Collider hit)
	{
		if (Camera.main.transform.GetComponentInParent <Health> ().dead == false) 
		{
			if (hit.transform.name == "ThePlayer02") 
			{
				Camera.main.transform.GetComponentInParent <Interactions> ().onTrain = true;

				GameObject.Find ("Train Door Blocker 01").GetComponent <Collider> ().enabled = true;

				GameObject.Find ("Train Group").GetComponent <Animation> ().Play ("train-leave");

				// Parenting makes the player move along with Train Group while train-leave
				// animates it.
				GameObject.Find ("ThePlayer02").transform.parent = GameObject.Find ("Train Group").transform; 

				
				GameObject.Find ("ThePlayer02").GetComponent <AudioSource> ().mute = true;

				GameObject.Find ("ThePlayer02").transform.FindChild ("Dust").gameObject.SetActive (false);

				MusicControl.musicDown = true;
				
				MusicControl.musicUp = false;
			}
		}
	}

	/// <summary>
	/// Only onTrain is reset here; the door blocker, parenting, mute and music flags set on entry
	/// stay as they are.
	/// </summary>
	void OnTriggerExit (Collider hit)
	{
		if (Camera.main.transform.GetComponentInParent <Health> ().dead == false) 
		{
			if (hit.transform.name == "ThePlayer02") 
			{
				Camera.main.transform.GetComponentInParent <Interactions> ().onTrain = false;
			}
		}
	}
}
