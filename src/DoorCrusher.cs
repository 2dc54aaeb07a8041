/*
 * Keeps the player's distance current each frame, so doorAttack and doorCrush can hurt the player,
 * or send them back, when close.
 */
using UnityEngine;

public class DoorCrusher : MonoBehaviour {

	protected float dist;
	
	protected int hitDamage = 100;
	
	void Update () 
	{
		// Measures to the main camera's parent rather than to the camera itself.
		dist = Vector3.Distance(transform.position, Camera.main.transform.parent.transform.position);	
	}
	

	void doorAttack()
	{
		if(dist < 0.45f) 
		{		
			// When the grandparent is named "HellsHallway", a hit sets
			// RandomScare.teleportBackTrigger instead of calling BladeKill.
			if(transform.parent.parent.name == "HellsHallway")
				RandomScare.teleportBackTrigger = true;				
			else	
				Camera.main.transform.GetComponentInParent<Health>().BladeKill(hitDamage);		
		}
	}


	void doorCrush()
	{
		// Within 2 units the player gets dust, shake and the crush sound. Within 0.45 the hit
		// below also applies.
		if(dist < 2f) 
		{
			Camera.main.transform.parent.FindChild("Dust").GetComponent<ParticleSystem>().Play();	
			Camera.main.GetComponent<Shake>().shakeAmount = 0.04f;
			Camera.main.GetComponent<Shake>().shake = 0.2f;			
			GetComponent<AudioSource>().Play();		
		}

	
		if(dist < 0.45f) 
		{		
			if(transform.parent.parent.name == "HellsHallway")
				RandomScare.teleportBackTrigger = true;				
			else	
				Camera.main.transform.GetComponentInParent<Health>().BladeKill(hitDamage);			
		}
	}
	
}
