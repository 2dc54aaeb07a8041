/*
 * One-shot scripted scare. When ThePlayer02 enters while girlRunTrigger is set and girl-run is not
 * already playing, it plays that animation on GirlRunGroup with two clips at the group's position.
 * It also hides GirlPray02, enables the Elevator Door collider and stores Level2Scare = 1 in
 * PlayerPrefs.
 */
using UnityEngine;

public class GirlRun : MonoBehaviour {

	public bool girlRunTrigger;
	protected bool showOnce;
	public AudioClip girlShock;
	public AudioClip girlLaugh;

	void OnTriggerEnter (Collider other) {
		if(other.transform.name == "ThePlayer02" && girlRunTrigger && !GameObject.Find("GirlRunGroup").GetComponent<Animation>().IsPlaying("girl-run") && !showOnce) {
			showOnce = true;
			GameObject.Find("GirlRunGroup").GetComponent<Animation>().Play("girl-run");
			AudioSource.PlayClipAtPoint(girlShock,GameObject.Find("GirlRunGroup").transform.position);
			AudioSource.PlayClipAtPoint(girlLaugh,GameObject.Find("GirlRunGroup").transform.position);

			GameObject.Find("GirlPray02").SetActive(false);
			GameObject.Find("Elevator Door").transform.GetComponent<Collider>().enabled = true;

			PlayerPrefs.SetInt("Level2Scare", 1);
		}
	}
}
