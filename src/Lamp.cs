/*
 * Toggles a sibling light named lamp on each lampSwitch call, playing a sound and keeping a count
 * of lit lamps on the player's Interactions component. On level 2, the first switch made while
 * that count is 0 becomes a one-time scare instead. The scare is recorded in PlayerPrefs, so later
 * runs skip it.
 */
using UnityEngine;

public class Lamp : MonoBehaviour
{
	public AudioClip onSound;
	public AudioClip offSound;
	public AudioClip shockSound;
	
	public bool on;
	
	protected bool shocked, shockFinished;
	
	void Start ()
	{
	
	}
	
	public void lampSwitch()
	{
		// Once shocked is set, the lamp stays armed until it is switched while its light is off;
		// if the light is on, the call does nothing.
		if(Camera.main.transform.parent.GetComponent<Interactions>().lampCount == 0 && PlayerPrefs.GetInt("Level") == 2 && PlayerPrefs.GetInt("LampScare01") == 0 && !shockFinished) { shocked = true; }
		
		if(!shocked)
		{
			if(transform.parent.FindChild("lamp").GetComponent<Light>().enabled) 
			{
				AudioSource.PlayClipAtPoint(offSound, transform.position);
				if(!shockFinished) Camera.main.transform.parent.GetComponent<Interactions>().lampCount--;
			}
			
			else
			{
				AudioSource.PlayClipAtPoint(onSound, transform.position);
				if(!shockFinished) Camera.main.transform.parent.GetComponent<Interactions>().lampCount++;
			}
			
			// After the scare, switching still plays the on and off sounds, but the light and the
			// count stay as they are.
			if(!shockFinished) transform.parent.FindChild("lamp").GetComponent<Light>().enabled = !transform.parent.FindChild("lamp").GetComponent<Light>().enabled;
		}
		
		if(shocked && !shockFinished)
		{
			if(!transform.parent.FindChild("lamp").GetComponent<Light>().enabled)
			{
				AudioSource.PlayClipAtPoint(shockSound, transform.position);
				Camera.main.GetComponent<Shake>().shakeAmount = 0.08f; 
				Camera.main.GetComponent<Shake>().shake = 0.2f;
				CameraFade2.StartAlphaFade( Color.white, true, 0.5f, 0f );
				transform.parent.FindChild("lamp").GetComponent<ParticleSystem>().Play();
				HeartRate.heartShock = true;
				
				Camera.main.transform.parent.GetComponent<Interactions>().lampCount = 0;
				
				shocked = false;
				shockFinished = true;
				PlayerPrefs.SetInt("LampScare01", 1);
			}
		}
	}
}
