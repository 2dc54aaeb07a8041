/*
 * Sets a shared teleport-back flag when an object named ThePlayer enters.
 */
using UnityEngine;

public class TeleportBack : MonoBehaviour 
{
	void OnTriggerEnter(Collider hit)
	{
		if(hit.GetComponent<Collider>().name == "ThePlayer")
		{
			RandomScare.teleportBackTrigger = true;
		}
	}
}
