/*
 * Toggles running water: sinkSwitch pauses or plays the AudioSource together with the child Water
 * particle system, choosing by whether the audio is playing now.
 */
using UnityEngine;

public class Sink : MonoBehaviour {

	public bool on;
	
	void Start () 
	{
		on = transform.GetComponent<AudioSource>().isPlaying;
	}
	
	public void sinkSwitch()
	{
		
		if(transform.GetComponent<AudioSource>().isPlaying)
		{
			transform.GetComponent<AudioSource>().Pause();
			transform.FindChild("simple_sin_002").FindChild("Water").GetComponent<ParticleSystem>().Stop();
		}
		else
		{
			transform.GetComponent<AudioSource>().Play();
			transform.FindChild("simple_sin_002").FindChild("Water").GetComponent<ParticleSystem>().Play();
		}
		
	}

}
