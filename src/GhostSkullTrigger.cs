/*
 * One-shot trigger for the Room 311 scene. When an object named ThePlayer02 enters while
 * ghostSkullTrigger is set, it deactivates several named objects and plays the 311 Blocker sound.
 * It then unlocks the Wood Door 03 door and appends messages to the Game Manager's QueryDisplay
 * and TextDisplay note lists. showOnce stops any repeat.
 */
using UnityEngine;

public class GhostSkullTrigger : MonoBehaviour {

	public bool ghostSkullTrigger;
	protected bool showOnce;
	public AudioClip ghostShock;
	protected int hitDamage = 90;

	void OnTriggerEnter (Collider other) {
		if(other.transform.name == "ThePlayer02" && !showOnce && ghostSkullTrigger) {
			showOnce = true;

			// turn off Mary Idle Vanish //
				GameObject.Find("Room 311").transform.FindChild("Mary Idle").gameObject.SetActive(false);
				GameObject.Find("Room 311").transform.FindChild("Ceiling Lamp 03").gameObject.SetActive(false);
				// GameObject.Find returns only active objects. Every object looked up here must
				// still be active when the trigger fires, or the chained call throws.
				GameObject.Find("Mary Idle Vanish").gameObject.SetActive(false);

			GameObject.Find("311 Blocker").GetComponent<AudioSource>().Play();

			GameObject.Find("Wood Door 03").transform.FindChild("Pivot").FindChild("Wood Door Main").GetComponent<Door>().locked = false;

			GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("There's a dead body here...");
			GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("They are clutching a Staff Room key");

			GameObject.Find("Game Manager").GetComponent<TextDisplay>().foundNotes.Add("");
			GameObject.Find("Game Manager").GetComponent<TextDisplay>().foundNotes.Add("YOU HAVE THE KEY TO THE STAFF ROOM");
		}
	}
}
