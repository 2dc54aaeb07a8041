using UnityEngine;

public class Radio : MonoBehaviour {

	public AudioClip onSound;
	public AudioClip offSound;
	public bool on;
	public AudioClip[] radioStreams;
	
	void Start () {
		// on reflects the AudioSource only at start; radioSwitch does not update it.
		on = transform.GetComponent<AudioSource>().isPlaying;
	}
	
	/// <summary>
	/// Pauses a playing source, or plays a random clip from radioStreams, and switches the "Point
	/// light" child to match.
	/// </summary>
	public void radioSwitch() {
		if (transform.GetComponent<AudioSource>().isPlaying) {
			AudioSource.PlayClipAtPoint(offSound, transform.position);
			transform.GetComponent<AudioSource>().Pause();
			transform.FindChild("Point light").GetComponent<Light>().enabled = false;
		} else {
			AudioSource.PlayClipAtPoint(onSound, transform.position);
			// The integer Random.Range excludes its upper bound, so any index from 0 to Length - 1
			// can be picked.
			transform.GetComponent<AudioSource>().clip = radioStreams[Random.Range(0, radioStreams.Length)];
			transform.GetComponent<AudioSource>().Play();
			transform.FindChild("Point light").GetComponent<Light>().enabled = true;
		}
	}
}
