/*
 * Drives a girl who appears, startles the player and then removes herself. Start hides her and
 * picks a random action from 0 to 2. Update runs two countdowns, checks whether her Border child
 * is on screen and linecasts from it to the player. A qualifying reveal shows her and plays a
 * shock clip. It also arms delayTimer, and when that expires she fades out and deactivates. The
 * closing switch maps girlAction to AIPath speed and the Animator Speed value. Collisions during
 * an attack damage the player. Spikes and a long timeout also deactivate her.
 */
using UnityEngine;

public class GirlAI : MonoBehaviour {

	//0=idle
	//1=walk
	//2=run
	//3=attack
	public int girlAction;
	protected Animator anim;
	public LayerMask myLayerMask;
	protected Ray ray;
	protected RaycastHit hit;
	public bool girlVisible;
	public AudioClip[] shock1Sound;
	public AudioClip[] shock2Sound;
	public AudioClip[] shock3Sound;
	protected bool playSound1Once;
	protected bool playSound2Once;
	protected GameObject border;
	public bool playerVisible;
	protected float dist;
	protected float delayTimer;
	protected float timeout;
	protected int hitDamage = 10;

	void Start() {
		timeout = 120;
		anim = GetComponent<Animator>();
		border = transform.FindChild("Border").gameObject;
		// Random.Range with ints excludes the upper bound, so this gives 0, 1 or 2, never attack
		// (3).
		girlAction = Random.Range(0,3);
		GetComponent<SkinnedMeshRenderer>().enabled = false;
		transform.FindChild("Border").GetComponent<Collider>().enabled = false;

	}

	void Update() {
		if(timeout >= 0) {
			// Both countdowns stop once they pass below zero, so they stay slightly negative until
			// rearmed.
			timeout -= 1 * Time.deltaTime;
		}

		if(delayTimer >= 0) {
			delayTimer -= 1 * Time.deltaTime;
		}
		
		dist = Vector3.Distance (transform.position, Camera.main.transform.parent.transform.position);

		if(border.GetComponent<Renderer>().IsVisibleFrom(Camera.main)) {
			girlVisible = true;
		} else {
			girlVisible = false;
		}

		// The linecast reports the first collider on myLayerMask between Border and the player.
		// The reveal needs that collider to be ThePlayer, so any wall in the mask blocks it.
		if (Physics.Linecast(border.transform.position,Camera.main.transform.parent.transform.position, out hit, myLayerMask)) {
			// A reveal also needs her on screen, within 3 units, no map, newspaper or note open
			// and the candle unlit. playSound1Once allows only one reveal per appearance.
			if(hit.collider.gameObject.name == "ThePlayer" && girlVisible && !playSound1Once && dist <= 3 && !MapCam.theMap && !NewspaperCam.theNewspaper && !NoteCam.theNote && !Camera.main.transform.FindChild("Candle").GetComponent<Candle>().candleLight) {
				playSound1Once = true;
				transform.GetComponent<CharacterController>().GetComponent<Collider>().enabled = true;

				// An idle girl jumps straight to attack speed and waits 0.8 s. A walking or
				// running girl keeps her action and waits 0.5 s.
				if(girlAction == 0) {
					girlAction = 3;
					delayTimer = 0.8f;

					AudioSource.PlayClipAtPoint(shock3Sound[Random.Range(0,shock3Sound.Length)],transform.position);
				} else {
					delayTimer = 0.5f;
					
					AudioSource.PlayClipAtPoint(shock2Sound[Random.Range(0,shock2Sound.Length)],transform.position);
				}
				GameObject.Find("Girl Light").GetComponent<Light>().enabled = true;
				GetComponent<SkinnedMeshRenderer>().enabled = true;
			} else {
				// This enables the CharacterController component, not its collider.
				transform.GetComponent<CharacterController>().enabled = true;
			}
		}

		// Fires once per reveal after delayTimer runs out. Both branches play a shock1 clip, start
		// a black CameraFade, set heartShock and reroll the action. They also clear both flags so
		// a reactivated girl can reveal again, then deactivate the object.
		if(delayTimer <= 0 && playSound1Once && !playSound2Once) {
			playSound2Once = true;

			transform.GetComponent<CharacterController>().GetComponent<Collider>().enabled = false;
			
			if(girlAction == 3) {
				AudioSource.PlayClipAtPoint(shock1Sound[Random.Range(0,shock1Sound.Length)],transform.position);
				CameraFade.StartAlphaFade(Color.black, true, 1.5f, 0.0f);
				HeartRate.heartShock = true;
				playSound1Once = false;
				playSound2Once = false;
				girlAction = Random.Range(0,3);
				GetComponent<SkinnedMeshRenderer>().enabled = false;
				GameObject.Find("Girl Light").GetComponent<Light>().enabled = false;
				transform.gameObject.SetActive(false);
			} else {
				AudioSource.PlayClipAtPoint(shock1Sound[Random.Range(0,shock1Sound.Length)],transform.position);
				CameraFade.StartAlphaFade(Color.black, true, 1.5f, 0.0f);
				HeartRate.heartShock = true;
				playSound1Once = false;
				playSound2Once = false;
				girlAction = Random.Range(0,3);
				GetComponent<SkinnedMeshRenderer>().enabled = false;
				GameObject.Find("Girl Light").GetComponent<Light>().enabled = false;
				transform.gameObject.SetActive(false);
			}
		}

		// After 120 s, if the player is at least 15 units away, she vanishes silently. Start runs
		// only once per component, so this is the only place timeout is rearmed after
		// reactivation.
		if(timeout <= 0 && dist >= 15) {
			playSound1Once = false;
			playSound2Once = false;
			girlAction = Random.Range(0,3);
			GetComponent<SkinnedMeshRenderer>().enabled = false;
			GameObject.Find("Girl Light").GetComponent<Light>().enabled = false;
			transform.gameObject.SetActive(false);
			timeout = 120;
		}

		// Speeds rise from walk (0.3) through run (1.4) to attack (4.0). Every moving case pauses
		// her AudioSource.
		switch (girlAction) {
			case 0:
				GetComponent<AIPath>().canMove = false;
				anim.SetFloat("Speed",0);
				break;

			case 1:
				GetComponent<AudioSource>().Pause();
				GetComponent<AIPath>().canMove = true;
				GetComponent<AIPath>().speed = 0.3f;
				anim.SetFloat("Speed",0.6f);
				break;

			case 2:
				GetComponent<AudioSource>().Pause();
				GetComponent<AIPath>().canMove = true;
				GetComponent<AIPath>().speed = 1.4f;
				anim.SetFloat("Speed",1.6f);
				break;
			case 3:
				GetComponent<AudioSource>().Pause();
				GetComponent<AIPath>().canMove = true;
				GetComponent<AIPath>().speed = 4.0f;
				anim.SetFloat("Speed",2.1f);
				break;
		}
	}

	//WHEN THE GIRL HITS THE PLAYER //
		void OnControllerColliderHit(ControllerColliderHit hit) {
			// A hit counts only while she is on screen, the reveal delay has expired and she is in
			// attack mode. It deals 10 damage and deactivates her.
			if (hit.collider.name == "ThePlayer" && girlVisible && delayTimer <= 0 && girlAction == 3) {
				Camera.main.transform.GetComponentInParent<Health>().Attack(hitDamage);
				HeartRate.heartShock = true;
				playSound1Once = false;
				playSound2Once = false;
				GetComponent<SkinnedMeshRenderer>().enabled = false;
				GameObject.Find("Girl Light").GetComponent<Light>().enabled = false;
				girlAction = Random.Range(0,3);
				transform.gameObject.SetActive(false);
			}

			// Touching either spike object deactivates her without harming the player.
			if (hit.collider.name == "Spikes" || hit.collider.name == "Spikes02") {
				Debug.Log ("RESPAWN GIRL");
				playSound1Once = false;
				playSound2Once = false;
				GetComponent<SkinnedMeshRenderer>().enabled = false;
				GameObject.Find("Girl Light").GetComponent<Light>().enabled = false;
				girlAction = Random.Range(0,3);
				transform.gameObject.SetActive(false);
			}
		}
}
