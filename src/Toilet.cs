/*
 * Plays the object's audio on request, without restarting a sound that is already playing.
 */
using UnityEngine;

public class Toilet : MonoBehaviour {
	/// <summary>
	/// Set only in Start; toiletSwitch leaves it unchanged.
	/// </summary>
	public bool on;

	// Use this for initialization
	void Start () {
		on = GetComponent<AudioSource>().isPlaying;
	}


	public void toiletSwitch(){
		if(!GetComponent<AudioSource>().isPlaying){ GetComponent<AudioSource>().Play(); }
	}
}
