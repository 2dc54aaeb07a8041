/*
 * Each physics step, the item shows its "Mesh" renderer when the IsVisibleFrom check passes and
 * the camera is within 20 units, and hides it when that check fails. It becomes collectable within
 * 1 unit, or, inside a chest, only once that Chest is open. It then drifts and tumbles toward the
 * camera until within 0.7 units, when it plays its sound, raises the Inventory counter that
 * matches its object name, and destroys itself.
 */
using UnityEngine;

public class OLDItemPickup : MonoBehaviour {
	
	// Pickup Sounds
	public AudioClip pickupSound;
	// Animation Variables
	protected float speed = 2f;
	protected float dist;
	/// <summary>
	/// Never set back to false, so once triggered the item keeps homing in even if the camera moves
	/// away.
	/// </summary>
	protected bool collectable;
	
	void FixedUpdate() {

		dist = Vector3.Distance(transform.position, Camera.main.transform.position);
		
		if (transform.FindChild("Mesh").GetComponent<Renderer>().IsVisibleFrom(Camera.main)) {
			if (dist < 20f) {
				transform.FindChild("Mesh").GetComponent<Renderer>().enabled = true;
			}
			
			// Chest items are told apart by their grandparent's name, so the hierarchy must be
			// item, holder, "Chest".
			if (transform.parent.transform.parent.name == "Chest") {
				if (dist < 1f && transform.parent.GetComponentInParent<Chest>().open) {
					collectable = true;
				}
			} else {
				if (dist < 1f) {
					collectable = true;
				}
			}
		} else {
			transform.FindChild("Mesh").GetComponent<Renderer>().enabled = false;
		}
		
		if (collectable) {
			// Moves a fraction of the remaining gap toward a point 0.2 below the camera: with
			// speed 2 and a 0.02 s step, 4% per step.
			transform.position = Vector3.Lerp(transform.position, new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y - 0.2f, Camera.main.transform.position.z), speed * Time.deltaTime);
            transform.localEulerAngles = Vector3.Lerp(transform.localEulerAngles, new Vector3(transform.localEulerAngles.x + Random.Range(0f, 50f), transform.localEulerAngles.y + Random.Range(0f, 50f), transform.localEulerAngles.z + Random.Range(0f, 50f)), speed * Time.deltaTime);
		}
		
		// 0.7 is below the 1-unit pickup range, so an item first has to fly in before it is taken.
		if (dist <= 0.7f && collectable) {
			AudioSource.PlayClipAtPoint(pickupSound, transform.position);
			// Matching is by exact object name; any other name plays the sound and is destroyed
			// without being counted.
			if (name == "Candle Item") {
				Inventory.candles++;
			}
			if (name == "Note Item") {
				Inventory.notes++;
				GameObject.Find("Game Manager").transform.GetComponent<TextDisplay>().GenerateNote();
			}
			if (name == "Artifact Item") {
				Inventory.artifact++;
			}
			Destroy(gameObject);
		}
	}
}
