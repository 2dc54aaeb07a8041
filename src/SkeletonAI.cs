/*
 * Runs a skeleton enemy that stays dormant until it is lit, seen or turned toward, then chases the
 * player and attacks. Start rolls whether it is a dummy, which is inert and may only collapse, and
 * from level 2 whether it starts awake. Each LateUpdate ticks two timers, checks renderer
 * visibility and the player's facing, and linecasts to the player; that test writes
 * skeletonAction. The switch at the end turns the action into AIPath flags, Animator parameters
 * and Health damage. Once the close-up punch starts, playSound1Once skips the linecast block, so
 * the skeleton stays in that state.
 */
using UnityEngine;

public class SkeletonAI : MonoBehaviour {
	
	public int skeletonAction;
	public LayerMask myLayerMask;
	public bool skeletonVisible;
	public AudioClip[] shock1Sound;
	public bool awake;
	public bool angleMatchMove;
	public bool dummySkeleton;
	public bool dummySkeletonFall;
	
	protected Animator anim;
	protected Ray ray;
    protected RaycastHit hit;
	protected bool playSound1Once;
	protected bool playSound2Once;
	protected GameObject border;
	protected float dist;
	protected float delayTimer;
	protected bool shockOn;
	protected float shockTimer;
	protected bool angleMatch;
	protected bool hitSmallOnce;
	
	protected int hitDamage = 100;
	protected int hitDamageSmall = 30;
	
	void Start () 
	{
		anim = GetComponent<Animator>();
		border = transform.FindChild("model").FindChild("sub02").gameObject;
		
		// Random.value > 0.8 gives roughly a one-in-five chance of a dummy.
		dummySkeleton = Random.value > 0.8f;

		if(PlayerPrefs.GetInt ("Level") >= 2 && !dummySkeleton)
		{
			awake = Random.value > 0.5f;

		}

		if(dummySkeleton)
		{
			GetComponent<AIPath>().enabled = false;
		}
		
		transform.GetComponent<CharacterController>().GetComponent<Collider>().enabled = false;
		
	}
	
	void LateUpdate () 
	{
		
		// delayTimer can end slightly below zero; the close-up punch waits for it to reach zero or
		// less.
		if(delayTimer >= 0.0f)
		{
			delayTimer -= 1.0f * Time.deltaTime;
		}

		// shockTimer is clamped at exactly 0.0 because the shock checks below compare it by
		// equality.
		if(shockTimer > 0.0f)
		{
			shockTimer -= 1.0f * Time.deltaTime;
		}
		else
		{
			shockTimer = 0.0f;
		}
		
		dist = Vector3.Distance(transform.position, Camera.main.transform.parent.transform.position);
		
		if(border.GetComponent<Renderer>().IsVisibleFrom(Camera.main))
		{
			skeletonVisible = true;
		}
		
		else
		{
			skeletonVisible = false;
		}
		
		if(dist <= 6 && awake)
		{
			// Yaws are compared as raw 0–360 local Euler angles: a skeleton at 100 degrees matches
			// a player yaw strictly between 70 and 130. When the skeleton is out of range or
			// asleep, angleMatch keeps its last value.
			if(Camera.main.transform.parent.localEulerAngles.y < transform.localEulerAngles.y + 30 && Camera.main.transform.parent.localEulerAngles.y > transform.localEulerAngles.y - 30)
			{
				angleMatch = true;
			}
			
			else
			{
				angleMatch = false;
			}
		}
		
		// The layer mask decides which colliders can block the line, so hit is the first masked
		// object between the skeleton's sub02 part and the player.
		if (Physics.Linecast(border.transform.position, Camera.main.transform.parent.transform.position, out hit, myLayerMask) && !playSound1Once)
		{
			
			if(!dummySkeleton)
			{
				// && binds tighter than ||, so this wakes the skeleton in one of two cases. The
				// first is the Flash light above 5 while it is already awake or while the line
				// reaches the player with the skeleton visible within 6 units. The second is the
				// skeleton awake, unseen, angle-matched, between 1 and 6 units away, with the
				// shock cooldown over.
				if(((hit.collider.gameObject).name == "ThePlayer" && skeletonVisible == true && dist <=6 ||
				   awake == true) && Camera.main.transform.FindChild("Flash").GetComponent<Light>().intensity > 5.0f ||
				   awake == true && angleMatch == true && dist > 1.0f && dist <= 6 && skeletonVisible == false && shockTimer == 0.0f)
				{
					awake = true;
					transform.GetComponent<CharacterController>().GetComponent<Collider>().enabled = true;
					transform.FindChild("Border").GetComponent<Query>().queryComplete = true;
					GetComponent<AIPath>().canSearch = true;
					GetComponent<AIPath>().canMove = true;
					GetComponent<AIPath>().pickNextWaypointDist = 5.0f;
					anim.speed = 1.0f;
					skeletonAction=1;
					
					if(awake && angleMatch && dist > 1.0f && dist <= 6)
					{
						angleMatchMove = true;
					}
					
					// Under 1 unit while lit and visible, this locks the player's movement and
					// look and starts the 0.8 s delay before the blow in case 8.
					if(dist < 1.0f && !playSound1Once && skeletonVisible == true && Camera.main.transform.FindChild("Flash").GetComponent<Light>().intensity > 5)
					{
						
						
						playSound1Once = true;
						AudioSource.PlayClipAtPoint(shock1Sound[Random.Range(0,shock1Sound.Length)], transform.position);
						Camera.main.transform.GetComponentInParent<FPSWalkerEnhanced>().enabled = false;
						Camera.main.GetComponent<SmoothMouseLook>().enabled = false;
						delayTimer = 0.8f;
						anim.speed = 1.0f;
						skeletonAction = 8;
					}
					
				}
				
				else
				{
					if(awake)
					{
						anim.speed = 0.0f;
					}
					skeletonAction=7;	
					
					if(hit.collider.gameObject.name != "ThePlayer")
					{
						GetComponent<AIPath>().pickNextWaypointDist = 1.0f;
					}
					
					if(hit.collider.gameObject.name == "ThePlayer" && awake && dist >= 1.2f && skeletonVisible && shockTimer == 0.0f && angleMatchMove)
					{
						angleMatchMove = false;
					}
					// Seen up close after an angle-matched approach, it starts a 60-second
					// cooldown, plays a sound and heart shock and deals 50 damage once. From 1.2
					// units or more the approach flag is only cleared.
					if(hit.collider.gameObject.name == "ThePlayer" && awake && dist < 1.2f && skeletonVisible && shockTimer == 0.0f && angleMatchMove)
					{
						shockTimer = 60;
						AudioSource.PlayClipAtPoint(shock1Sound[Random.Range(0,shock1Sound.Length)], transform.position);
						HeartRate.heartShock = true;
						Camera.main.transform.GetComponentInParent<Health>().Attack (50);
					}
				}
			}
			else
			{
				// Dummies can only collapse: with the player in line, visible, within 1 unit and
				// the shared fall timer at zero, there is a 10% chance per frame.
				if(hit.collider.gameObject.name == "ThePlayer" && skeletonVisible && dist <= 1 && Camera.main.transform.parent.GetComponent<Interactions>().skeletonFallTimer == 0.0f)
				{
					dummySkeletonFall = Random.value > 0.9f;
					
					if(dummySkeletonFall)
					{
						skeletonAction = 6;
					}
				}
			}
			
		}
		
		switch (skeletonAction)
		{
		
			//IDLE
			case 0:
			GetComponent<AIPath>().canMove = false;
			anim.SetFloat("Speed", 0.0f);
			anim.SetBool("PunchRight", false);
			anim.SetBool("PunchLeft", false);
			anim.SetBool("SwipeRight", false);
			anim.SetBool("SwipeLeft", false);
			break;
			
			//RUN
			case 1:
			GetComponent<AIPath>().canMove = true;
			GetComponent<AIPath>().Update();
			anim.SetFloat("Speed", 1.6f);
			anim.SetBool("PunchRight", false);
			anim.SetBool("PunchLeft", false);
			anim.SetBool("SwipeRight", false);
			anim.SetBool("SwipeLeft", false);
			break;
			
			//PUNCH RIGHT
			case 2:
			GetComponent<AIPath>().canMove = false;
			anim.SetFloat("Speed", 0.0f);
			anim.SetBool("PunchRight", true);
			anim.SetBool("PunchLeft", false);
			anim.SetBool("SwipeRight", false);
			anim.SetBool("SwipeLeft", false);
			// States 2 to 5 apply hitDamageSmall on every frame the state holds.
			Camera.main.transform.GetComponentInParent<Health>().Attack(hitDamageSmall);
			break;
			
			//PUNCH LEFT
			case 3:
			GetComponent<AIPath>().canMove = false;
			anim.SetFloat("Speed", 0.0f);
			anim.SetBool("PunchRight", false);
			anim.SetBool("PunchLeft", true);
			anim.SetBool("SwipeRight", false);
			anim.SetBool("SwipeLeft", false);
			Camera.main.transform.GetComponentInParent<Health>().Attack(hitDamageSmall);
			break;
			
			//SWIPE RIGHT
			case 4:
			GetComponent<AIPath>().canMove = false;
			anim.SetFloat("Speed", 0.0f);
			anim.SetBool("PunchRight", false);
			anim.SetBool("PunchLeft", false);
			anim.SetBool("SwipeRight", true);
			anim.SetBool("SwipeLeft", false);
			Camera.main.transform.GetComponentInParent<Health>().Attack(hitDamageSmall);
			break;
			
			//SWIPE LEFT
			case 5:
			GetComponent<AIPath>().canMove = false;
			anim.SetFloat("Speed", 0.0f);
			anim.SetBool("PunchRight", false);
			anim.SetBool("PunchLeft", false);
			anim.SetBool("SwipeRight", false);
			anim.SetBool("SwipeLeft", true);
			Camera.main.transform.GetComponentInParent<Health>().Attack(hitDamageSmall);
			break;
			
			//DUMMY SKELETON FALL
			case 6:
			GetComponent<AIPath>().canMove = false;
			anim.SetFloat("Speed", 0.0f);
			anim.SetBool("PunchRight", false);
			anim.SetBool("PunchLeft", false);
			anim.SetBool("SwipeRight", false);
			anim.SetBool("SwipeLeft", false);
			// The fall animation is chosen anew on each frame spent in this state.
			if(Random.value > 0.5f)
			{
				anim.SetBool("Fall01", true);
			}
			else
			{
				anim.SetBool("Fall02", true);
			}
			transform.GetComponent<CharacterController>().enabled = false;
			transform.FindChild("Border").GetComponent<Collider>().enabled = false;
			if(!playSound2Once)
			{
				AudioSource.PlayClipAtPoint(shock1Sound[Random.Range(0, shock1Sound.Length)], transform.position);
				HeartRate.heartShock = true;
				playSound2Once = true;
				// Setting the shared timer on the player's Interactions stops other dummies from
				// falling while it is not zero.
				Camera.main.transform.parent.GetComponent<Interactions>().skeletonFallTimer = Random.Range(240f, 360f);
			}
			break;
			
			//PAUSE
			case 7:
			GetComponent<AIPath>().canMove = false;
			GetComponent<AIPath>().Update();
			anim.SetFloat("Speed", 0.0f);
			anim.SetBool("PunchRight", false);
			anim.SetBool("PunchLeft", false);
			anim.SetBool("SwipeRight", false);
			anim.SetBool("SwipeLeft", false);
			anim.SetBool("Pause", true);
			break;
			
			//CLOSE UP PUNCH			
			case 8:
			GetComponent<AIPath>().canMove = true;
			GetComponent<AIPath>().speed = 0.0f;
			anim.SetFloat("Speed", 0.0f);
			anim.SetBool("PunchRight", false);
			anim.SetBool("PunchLeft", false);
			anim.SetBool("SwipeRight", false);
			anim.SetBool("SwipeLeft", false);
			anim.SetBool("Dead", true);
			// Once the 0.8 s delay runs out, 100 damage is dealt and the Animator is frozen;
			// because playSound1Once stays set, this repeats every frame.
			if(delayTimer <= 0.0f)
			{
				Camera.main.transform.GetComponentInParent<Health>().Attack(hitDamage);
				anim.speed = 0.0f;
			}
			break;
			
		}
	}
}
