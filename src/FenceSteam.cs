/*
 * Plays a steam burst when the player is in this fence trigger, the trigger is visible to the main
 * camera, and the shared fenceSteamTimer on Interactions is exactly 0; the burst sets that timer
 * to a random 180 to 240. Entering and leaving set onFenceSteam, which FPSWalkerEnhanced reads to
 * pick metal footsteps.
 */
using UnityEngine;

public class FenceSteam : MonoBehaviour {
	
	protected bool inProgress;
	
	void BlowSteam(){
		// Starts only when neither the parent's sound nor the Steam particles are already running.
		if(!transform.parent.GetComponent<AudioSource>().isPlaying && !transform.parent.FindChild("Steam").GetComponent<ParticleSystem>().isPlaying){
			transform.parent.GetComponent<AudioSource>().Play();
			transform.parent.FindChild("Steam").GetComponent<ParticleSystem>().Play();
			HeartRate.heartShock = true;
			inProgress = false;
			Camera.main.transform.GetComponentInParent<Interactions>().fenceSteamTimer = Random.Range(180f, 240f);
		}
	}
	
	void OnTriggerStay (Collider other) {
		
		if(transform.parent.name == "Fence" && other.name == "ThePlayer" && transform.GetComponent<Renderer>().IsVisibleFrom(Camera.main) && inProgress == false && Camera.main.transform.GetComponentInParent<Interactions>().fenceSteamTimer == 0)
		{
			inProgress = true;
			BlowSteam();
		}
		
	}
	
	void OnTriggerEnter (Collider other){
		if(!Camera.main.transform.GetComponentInParent<Health>().dead)
		if(other.transform.name == "ThePlayer"){
			Camera.main.transform.GetComponentInParent<Interactions>().onFenceSteam = true;
		}
	}

	void OnTriggerExit (Collider other){
		if(!Camera.main.transform.GetComponentInParent<Health>().dead)
		if(other.transform.name == "ThePlayer"){
			Camera.main.transform.GetComponentInParent<Interactions>().onFenceSteam = false;
		}
	}
}
