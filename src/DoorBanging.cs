/*
 * Stops the sibling "Scratching" audio at start once the DoorKnockScare01 preference is 1.
 */
using UnityEngine;

public class DoorBanging : MonoBehaviour {

	public bool doorBanged;
	
	void Start()
	{	
		if(PlayerPrefs.GetInt("DoorKnockScare01") == 1) 
		{
			transform.parent.FindChild("Scratching").GetComponent<AudioSource>().Stop();
		}
	}
	
	
}
