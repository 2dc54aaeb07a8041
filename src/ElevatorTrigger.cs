/*
 * Handles the player entering, riding and leaving an elevator trigger. "ThePlayer" is parented to
 * the trigger while inside and returned under DynamicMap on exit, and an exit elevator calls
 * Elevator.Exit. In the Main scene, "ThePlayer02" starts loading and loses movement and ambient
 * audio. The "Elevator Door" then closes at once, or on level 6 after its scare, through the timed
 * delayedElevator sequence. Each path keeps Interactions.onElevator matched to presence in the
 * trigger.
 */
using UnityEngine;
using System.Collections;

public class ElevatorTrigger : MonoBehaviour {
	
	protected bool playOnce;
	public AudioClip elevatorStuckSound;
	
	void OnTriggerEnter(Collider other) {
		
		if ((!Camera.main.transform.GetComponentInParent<Health>().dead) && other.transform.name == "ThePlayer")
		{	
		Camera.main.transform.GetComponentInParent<Interactions>().onElevator = true;
			
			if (this.transform.GetComponentInParent<Elevator>().elevatorExit == true)
			{
			// Here Exit is called on every entry, without the unlocked test or the playOnce guard
			// used in OnTriggerStay.
			this.transform.GetComponentInParent<Elevator>().Exit();
			}
		}
		
		if (other.transform.name == "ThePlayer02" && Application.loadedLevelName == "Main")
		{
		Camera.main.transform.GetComponentInParent<Interactions>().onElevator = true;	

		this.transform.GetComponentInParent<Elevator>().StartLoading();

		Camera.main.transform.GetComponentInParent<FPSWalkerEnhanced>().enabled = false;
		Camera.main.transform.parent.GetComponent<AudioSource>().Pause();

			// These branches split on the saved Level, Level6Scare and DelayedLiftScare. Example:
			// Level 6, Level6Scare 1 and DelayedLiftScare 0 take the delayed path; afterwards
			// DelayedLiftScare is 1, so the next ride closes at once. Other Level6Scare values on
			// level 6 match no branch. The IsPlaying test skips the branches while a close
			// animation is running.
			if (GameObject.Find("Elevator Door").GetComponent<Animation>().IsPlaying("elevator-door-close") == false && PlayerPrefs.GetInt("Level") != 6)
			{			
			// The Door's open flag is toggled rather than assigned, so the result depends on its
			// prior value.
			GameObject.Find("Elevator Door").GetComponent<Door>().open = !GameObject.Find("Elevator Door").GetComponent<Door>().open;
			GameObject.Find("Elevator Door").GetComponent<Animation>().Play ("elevator-door-close");
			GameObject.Find("Elevator Door").GetComponent<Door>().ElevatorForceDoorClose();
				
			this.transform.GetComponentInParent<Elevator>().elevatorHotel();
			}
			
			if (GameObject.Find("Elevator Door").GetComponent<Animation>().IsPlaying("elevator-door-close") == false && PlayerPrefs.GetInt("Level") == 6 && PlayerPrefs.GetInt("Level6Scare") == 0)
			{			
			GameObject.Find("Elevator Door").GetComponent<Door>().open = !GameObject.Find("Elevator Door").GetComponent<Door>().open;
			GameObject.Find("Elevator Door").GetComponent<Animation>().Play ("elevator-door-close");
			GameObject.Find("Elevator Door").GetComponent<Door>().ElevatorForceDoorClose();
			
			this.transform.GetComponentInParent<Elevator>().elevatorHotel();
			}
			
			if (GameObject.Find("Elevator Door").GetComponent<Animation>().IsPlaying("elevator-door-close") == false && PlayerPrefs.GetInt("Level") == 6 && PlayerPrefs.GetInt("Level6Scare") == 1 && PlayerPrefs.GetInt("DelayedLiftScare") == 0)
			{
			StartCoroutine (delayedElevator());
			}
			
			if (GameObject.Find("Elevator Door").GetComponent<Animation>().IsPlaying("elevator-door-close") == false && PlayerPrefs.GetInt("Level") == 6 && PlayerPrefs.GetInt("Level6Scare") == 1 && PlayerPrefs.GetInt("DelayedLiftScare") == 1)
			{			
			GameObject.Find("Elevator Door").GetComponent<Door>().open = !GameObject.Find("Elevator Door").GetComponent<Door>().open;
			GameObject.Find("Elevator Door").GetComponent<Animation>().Play ("elevator-door-close");
			GameObject.Find("Elevator Door").GetComponent<Door>().ElevatorForceDoorClose();
			
			this.transform.GetComponentInParent<Elevator>().elevatorHotel();
			}
		}
	
			if (other.transform.name == "ThePlayer02" && Application.loadedLevelName == "End")
			{
			Camera.main.transform.GetComponentInParent<Interactions>().onElevator = true;	
			}
	}
	
	void OnTriggerStay(Collider other) {
		
		if ((!Camera.main.transform.GetComponentInParent<Health>().dead) && other.transform.name == "ThePlayer")
		{
		// Parenting the player to the trigger makes it move with the elevator; OnTriggerExit
		// undoes this.
		other.transform.parent = this.gameObject.transform;

			// GetComponentInChildren takes the first ElevatorSwitch under the sibling "Elevator
			// Wheel Group". playOnce limits Exit to one call per trigger instance.
			if (other.transform.name == "ThePlayer" && this.transform.GetComponentInParent<Elevator>().elevatorExit == true && transform.parent.Find("Elevator Wheel Group").gameObject.GetComponentInChildren<ElevatorSwitch>().unlocked)
			{
			
				if (playOnce == false)
				{
				playOnce = true;	
				this.transform.GetComponentInParent<Elevator>().Exit();
				}
			}
		}
		
		if (other.transform.name == "ThePlayer02")
		{
		other.transform.parent = this.gameObject.transform;	
		}
	}
	
	void OnTriggerExit(Collider other) {
		
		if ((!Camera.main.transform.GetComponentInParent<Health>().dead) && other.transform.name == "ThePlayer")
		{
		Camera.main.transform.GetComponentInParent<Interactions>().onElevator = false;
		other.transform.parent = GameObject.Find("DynamicMap").transform;
		}
		
		if (other.transform.name == "ThePlayer02")
		{
		Camera.main.transform.GetComponentInParent<Interactions>().onElevator = false;
		}
		
			if (other.transform.name == "ThePlayer02" && Application.loadedLevelName == "End")
			{
			Camera.main.transform.GetComponentInParent<Interactions>().onElevator = false;
			// In the End scene, ThePlayer02 is also moved to the scene root, since OnTriggerStay
			// parented it to the trigger.
			other.transform.parent = null;
			}
	}
	
	/// <summary>
	/// Timeline from the start: the door closes at 0 s and the stuck sound plays at 4 s. The
	/// hallway scare lights come on at 8 s, and at 13 s the lights blow out and the door reopens.
	/// At 33 s elevatorHotel runs and DelayedLiftScare is saved as 1.
	/// </summary>
	IEnumerator delayedElevator () {
		
	GameObject.Find("Elevator Door").GetComponent<Door>().open = !GameObject.Find("Elevator Door").GetComponent<Door>().open;
	GameObject.Find("Elevator Door").GetComponent<Animation>().Play ("elevator-door-close");
	GameObject.Find("Elevator Door").GetComponent<Door>().ElevatorForceDoorClose();
			
	yield return new WaitForSeconds (4);
	
	AudioSource.PlayClipAtPoint(elevatorStuckSound, transform.position);
	
	yield return new WaitForSeconds (4);
	
		foreach (Transform child in GameObject.Find("Hallway Light Scare").transform) 
		{
		child.gameObject.SetActive(true);
		}
	
	yield return new WaitForSeconds (5);
	
	GameObject.Find("Lights").GetComponent<HallwayLights>().lightsBlowOutStart();	
		
	GameObject.Find("Elevator Door").GetComponent<Door>().open = !GameObject.Find("Elevator Door").GetComponent<Door>().open;
	GameObject.Find("Elevator Door").GetComponent<Animation>().Play ("elevator-door-open");
	GameObject.Find("Elevator Door").GetComponent<Door>().ElevatorDoorOpen();
		
	yield return new WaitForSeconds (20);
	
	this.transform.GetComponentInParent<Elevator>().elevatorHotel();
	PlayerPrefs.SetInt("DelayedLiftScare", 1);
	}	
}
