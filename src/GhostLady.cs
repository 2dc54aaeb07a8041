/*
 * Drives a ghost that stays idle until the player comes close in the dark, then chases and
 * attacks. Each frame, Update measures the distance to the main camera's parent and checks the
 * player's Health and the Candle child. From these it sets the idle flag, the mesh and audio
 * visibility, and the ghostLadyAction code. The closing switch turns that code into AIPath
 * movement, CharacterController height and Animator parameters. A lit candle hides and mutes the
 * ghost. Once chasing, a lit candle also switches it to action 4.
 */
using UnityEngine;

public class GhostLady : MonoBehaviour {

	public int ghostLadyAction;
	protected Animator anim;
	protected float dist;
	protected bool idle;
	protected int hitDamage = 25;

	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>();
		idle = Random.value > 0.5f;
		// Overrides the random draw above, so every instance starts idle with action 0.
		idle = true;
		if(idle) {
			ghostLadyAction = 0;
		}
		// hitDamage (25, or 50 when the stored Level is 9) is used only by the animation-timed hit
		// in case 3.
		if(PlayerPrefs.GetInt("Level") == 9) {
			hitDamage = 50;
		}
	}
	
	// Update is called once per frame
	void Update () {
		dist = Vector3.Distance (transform.position, Camera.main.transform.parent.transform.position);
		if(idle) {
			// Leaving idle needs all of these: within 2 units, player alive, candle unlit. Nothing
			// in this script sets idle back to true.
			if(dist <= 2 && !Camera.main.transform.GetComponentInParent<Health>().dead && !Camera.main.transform.FindChild("Candle").GetComponent<Candle>().candleLight) {
				idle = false;
			}
			// If the player is dead, neither visibility branch runs, so the mesh and audio keep
			// their last state.
			if(!Camera.main.transform.GetComponentInParent<Health>().dead && !Camera.main.transform.FindChild("Candle").GetComponent<Candle>().candleLight) {
				transform.GetComponent<SkinnedMeshRenderer>().enabled = true;
				GetComponent<AudioSource>().mute = false;
			}
			if(!Camera.main.transform.GetComponentInParent<Health>().dead && Camera.main.transform.FindChild("Candle").GetComponent<Candle>().candleLight) {
				transform.GetComponent<SkinnedMeshRenderer>().enabled = false;
				GetComponent<AudioSource>().mute = true;
			}
		} else {
			GetComponent<AudioSource>().mute = false;
			// At 1 unit or closer with the candle unlit, the ghost attacks and its collider is
			// turned off so it can overlap the player. Beyond 1 unit it chases with the collider
			// back on. Within 1 unit with the candle lit, neither branch runs and the candle check
			// below sets action 4.
			if(dist <= 1 && !Camera.main.transform.GetComponentInParent<Health>().dead && !Camera.main.transform.FindChild("Candle").GetComponent<Candle>().candleLight) {
				ghostLadyAction = 3;
				transform.GetComponent<CharacterController>().GetComponent<Collider>().enabled = false;
			} else if(dist > 1 && !Camera.main.transform.GetComponentInParent<Health>().dead) {
				transform.GetComponent<CharacterController>().GetComponent<Collider>().enabled = true;
				ghostLadyAction = 1;
			}
			// This 10-point damage is applied on every frame the ghost stays within 0.5 units in
			// the dark, on top of the case 3 hit.
			if(dist <= 0.5 && !Camera.main.transform.GetComponentInParent<Health>().dead && !Camera.main.transform.FindChild("Candle").GetComponent<Candle>().candleLight) {
				Camera.main.transform.GetComponentInParent<Health>().Attack(10);
			}
			// Runs after the distance checks, so a lit candle always ends the frame on action 4,
			// hidden and muted.
			if(!Camera.main.transform.GetComponentInParent<Health>().dead && Camera.main.transform.FindChild("Candle").GetComponent<Candle>().candleLight) {
				transform.GetComponent<SkinnedMeshRenderer>().enabled = false;
				GetComponent<AudioSource>().mute = true;
				ghostLadyAction = 4;
			} else {
				transform.GetComponent<SkinnedMeshRenderer>().enabled = true;
				GetComponent<AudioSource>().mute = false;
			}
			//EXTENDED VANISHING
			if(!GetComponent<Renderer>().IsVisibleFrom(Camera.main) && dist > 20) {
				gameObject.SetActive(false);
			}
		}

		switch (ghostLadyAction) {
			case 0:
				GetComponent<AIPath>().canMove = false;
				GetComponent<AIPath>().speed = 0;
				// The height is re-randomised every frame within each case's range.
				GetComponent<CharacterController>().height = Random.Range(0.7f, 0.9f);
				anim.SetFloat("Speed",0);
				break;
			case 1:
				GetComponent<AIPath>().canMove = true;
				GetComponent<AIPath>().speed = Random.Range(0.1f, 0.3f);
				GetComponent<CharacterController>().height = Random.Range(0.7f, 0.75f);
				anim.SetFloat("Speed",1);
				anim.SetBool("Attack",false);
				break;
			case 2:
				GetComponent<AIPath>().canMove = true;
				GetComponent<CharacterController>().height = Random.Range(0.7f, 0.9f);
				anim.SetFloat("Speed",2);
				break;
			case 3:
				GetComponent<AIPath>().canMove = true;
				GetComponent<CharacterController>().height = Random.Range(0.7f, 0.75f);
				anim.SetBool("Attack",true);
				// Damage is applied on every frame the Animator's Hit value stays above 0.5, so
				// one swing can call Attack several times.
				if(anim.GetFloat("Hit") > 0.5) {
					Camera.main.transform.GetComponentInParent<Health>().Attack(hitDamage);
				}
				break;
			case 4:
				GetComponent<AIPath>().canMove = true;
				GetComponent<AIPath>().speed = 3;
				break;
		}
	}
}
