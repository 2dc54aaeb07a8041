/*
 * Animates ceiling lamps and, on trap lamps, triggers random spark scares. Awake may start the
 * fast swing, and Start then randomises the speed of whichever swing clip is playing. Update rolls
 * for a spark while the player is 1 to 3 units away in clear line. The player's
 * Interactions.sparkTimer is shared by all lamps: a lamp sparks only when it is exactly 0, then
 * sets it to 280–360.
 */
using UnityEngine;

public class HallwayLamp : MonoBehaviour {

	public bool trapLamp;
	protected float dist;
	protected RaycastHit hit;
	public LayerMask myLayerMask;
	protected float RandomSparkEvent;

	void Awake() {
		// Awake runs before Start, so the speed variation below already sees this fast clip
		// playing.
		if (Application.loadedLevelName == "Main" && PlayerPrefs.GetInt("Level") == 6 && transform.name == "Ceiling Lamp" && PlayerPrefs.GetInt("Level6Scare") == 0) {
			transform.FindChild("Pivot").GetComponent<Animation>().Play("lamp-swing-fast");
		}
	}

	void Start() {
		// LAMP SWING TIMING VARIATION //
			if(transform.FindChild("Pivot").GetComponent<Animation>().IsPlaying("lamp-swing")) {
				transform.FindChild("Pivot").GetComponent<Animation>()["lamp-swing"].speed = Random.Range(0.5f,1.5f);
			}

			if(transform.FindChild("Pivot").GetComponent<Animation>().IsPlaying("lamp-swing-fast")) {
				transform.FindChild("Pivot").GetComponent<Animation>()["lamp-swing-fast"].speed = Random.Range(1.0f,1.2f);
			}
	}

	void Update () {
		if(trapLamp && transform.parent.GetComponent<Renderer>().IsVisibleFrom(Camera.main)) {
			dist = Vector3.Distance (transform.position, Camera.main.transform.position);

			if (dist > 1.0f && dist < 3.0f && Physics.Linecast(transform.position,Camera.main.transform.position, out hit, myLayerMask) && hit.collider.gameObject.name == "ThePlayer") {
				// The integer range gives 0 to 99, so a roll of 1 is a 1 in 100 chance on each
				// qualifying frame.
				RandomSparkEvent = Mathf.Abs(Random.Range(0,100));

				// The player must also be nearly still (walker speed ≤ 1), with no map or
				// newspaper open, this lamp silent and the candle unlit.
				if(RandomSparkEvent == 1 && transform.parent.GetComponent<Renderer>().IsVisibleFrom(Camera.main) && Camera.main.transform.GetComponentInParent<FPSWalkerEnhanced>().speed <= 1 && !MapCam.theMap && !NewspaperCam.theNewspaper && !GetComponent<AudioSource>().isPlaying && Camera.main.transform.parent.GetComponent<Interactions>().sparkTimer == 0 && Camera.main.transform.FindChild("Candle").GetComponent<Candle>().candleLight == false) {
					transform.GetComponentInChildren<ParticleSystem>().Play();
					GetComponent<AudioSource>().Play();
					GetComponent<Animator>().SetBool("sparks", true);

					HeartRate.heartShock = true;
					Camera.main.transform.parent.GetComponent<Interactions>().sparkTimer = Random.Range(280f,360f);
				} else {
					GetComponent<Animator>().SetBool("sparks", false);
				}
			}
		}
	}
}
