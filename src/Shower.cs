/*
 * Mutes this object's audio while its Shower Border renderer is on screen and the camera is under
 * 2.8 units away; otherwise it unmutes it.
 */
using UnityEngine;

public class Shower : MonoBehaviour {

	protected float dist;

	// Update is called once per frame
	void Update () {
	
		dist = Vector3.Distance(transform.position, Camera.main.transform.position);
		if(RendererExtensions.IsVisibleFrom(transform.FindChild ("Shower Border").GetComponent<Renderer>(), Camera.main) && dist<2.8f)
		{
			GetComponent<AudioSource>().mute = true;
		}
		else
		{
			GetComponent<AudioSource>().mute = false;
		}
	}
}
