/*
 * Drives a first-person CharacterController from a virtual joystick and cross-platform buttons.
 * Each frame it picks a footstep clip for the scene and level, manages stamina, running, jumping
 * and slope sliding, and then moves the controller. While grounded, Update rebuilds moveDirection
 * from input; while airborne it keeps the previous vector. Gravity is applied next, and the Move
 * result decides whether the next frame counts as grounded. The collision and trigger callbacks
 * feed contactPoint and onStairs back into Update, and stamina hitting zero locks the player into
 * a slow, exhausted state until it refills to 100.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

[RequireComponent (typeof (CharacterController))]

public class FPSWalkerEnhanced : MonoBehaviour {
	
	public float walkSpeed = 6f;
	public float runSpeed = 11.0f;
	public bool limitDiagonalSpeed = true;
	public bool toggleRun = false;
	public bool allowRun = true; 
	public float jumpSpeed = 8.0f;
	public float gravity = 20.0f;
	public float fallingDamageThreshold = 10.0f;
	public bool slideWhenOverSlopeLimit = false;
	public bool slideOnTaggedObjects = false;
	public float slideSpeed = 12.0f;
	public bool airControl = false;
	public float antiBumpFactor = .75f;
	public int antiBunnyHopFactor = 1;
	public AudioClip footstepsStone;
	public AudioClip footstepsCarpet;
	public AudioClip footstepsMetal;
	public AudioClip footstepsGrass;
	public AudioClip[] footstepsMetalStress;
	public AudioClip jump;
	public AudioClip jumpLand;
	public AudioClip jumpLandStone;
	public AudioClip jumpWater;
	public AudioClip jumpLandWater;
	/// <summary>
	/// Persists across frames, so while airborne its y keeps accumulating gravity and its x and z
	/// keep the last grounded velocity.
	/// </summary>
	private Vector3 moveDirection = Vector3.zero;
	
	private bool grounded = false;
	private CharacterController controller;
	private Transform myTransform;
	public float speed;
	private RaycastHit hit;
	private float fallStartLevel;
	private bool falling;
	private float slideLimit;
	private float rayDistance;
	private Vector3 contactPoint;
	private bool playerControl = false;
	private int jumpTimer;
	public bool onStairs = false;
	public bool inWater = false;

	
	public GUIStyle staminaStyle;
	
	protected bool noStamina = false;
	
	protected float stamina = 100f;
	
	protected GameObject GameManager;
	
	protected float stressTimer;
	
	protected float inputX;
	
	protected float inputY;
	
	// Use this for initialization
	void Start () {
		controller = GetComponent <CharacterController>();
		myTransform = transform;
		speed = walkSpeed;
		// Half the height plus the radius, e.g. height 2 and radius 0.5 give a ray of 1.5.
		rayDistance = controller.height * .5f + controller.radius;
		// Slopes steeper than this count as sliding; e.g. a slopeLimit of 45 gives 44.5 degrees.
		slideLimit = controller.slopeLimit - .5f;
		jumpTimer = antiBunnyHopFactor;
		
		// Initial footstep clip; Update re-selects it on every grounded frame, so this only covers
		// the frames before then.
		if(Application.loadedLevelName == "Dungeon"){
			if(PlayerPrefs.GetInt("Level") == 1 || PlayerPrefs.GetInt("Level") == 2 || PlayerPrefs.GetInt("Level") == 3 || PlayerPrefs.GetInt("Level") == 100){
				transform.GetComponent<AudioSource>().clip = footstepsStone;
			}
			if(PlayerPrefs.GetInt("Level") == 4 || PlayerPrefs.GetInt("Level") == 5){
				transform.GetComponent<AudioSource>().clip = footstepsCarpet;
			}
			if(PlayerPrefs.GetInt("Level") == 6 || PlayerPrefs.GetInt("Level") == 7){
				transform.GetComponent<AudioSource>().clip = footstepsMetal;
			}
		}
		if(Application.loadedLevelName == "End"){
			transform.GetComponent<AudioSource>().clip = footstepsStone;
		}
		GameManager = GameObject.Find("Game Manager");
	}
	
    void Update() {
        // Holding AutoRun overrides the joystick with full forward input.
        if (CrossPlatformInputManager.GetButton("AutoRun"))
         {
          inputX = 0f;
          inputY = 1f;
         }
        else
        {
        inputX = VirtualJoystickRegion.VJRnormals.x;
        inputY = VirtualJoystickRegion.VJRnormals.y;
        }
		
		// Scales diagonal input by about 1/√2, so that (1,1) moves at single-axis speed instead of
		// about 1.41 times faster.
		float inputModifyFactor = (inputX != 0.0f && inputY != 0.0f && limitDiagonalSpeed)? .7071f : 1.0f;
		
		if(grounded) {
			
			// These surface flags come from the Interactions component above the main camera, and
			// any of them forces the metal clip over the scene choice.
			if(Camera.main.transform.GetComponentInParent<Interactions>().onElevator || Camera.main.transform.GetComponentInParent<Interactions>().onFenceSteam || Camera.main.transform.GetComponentInParent<Interactions>().onTrain){
				transform.GetComponent<AudioSource>().clip = footstepsMetal;
			}else{
				if(Application.loadedLevelName == "Dungeon"){
					if(PlayerPrefs.GetInt("Level") == 1 || PlayerPrefs.GetInt("Level") == 2 || PlayerPrefs.GetInt("Level") == 3 || PlayerPrefs.GetInt("Level") == 100 || PlayerPrefs.GetInt("Level") == 9){
						transform.GetComponent<AudioSource>().clip = footstepsStone;
					}
					if(PlayerPrefs.GetInt("Level") == 4 || PlayerPrefs.GetInt("Level") == 5){
						transform.GetComponent<AudioSource>().clip = footstepsCarpet;
					}
					if(PlayerPrefs.GetInt("Level") == 6 || PlayerPrefs.GetInt("Level") == 7){
						transform.GetComponent<AudioSource>().clip = footstepsMetal;
					}
				}
				if(Application.loadedLevelName == "Main"){
					transform.GetComponent<AudioSource>().clip = footstepsCarpet;
				}
				if(Application.loadedLevelName == "End"){
					if(Camera.main.transform.GetComponentInParent<Interactions>().onGrass){
						transform.GetComponent<AudioSource>().clip = footstepsGrass;
					}else{
						transform.GetComponent<AudioSource>().clip = footstepsStone;
					}
				}
			}
			
			// Counts grounded seconds up to 120; once full, each moving frame in dungeon levels 6
			// and 7 has a 10% chance to play a random stress clip, which resets the count.
			if(stressTimer < 120){
				stressTimer += 1f * Time.deltaTime;
			}
			
			if(controller.velocity.magnitude > 0.4f){
				Camera.main.GetComponent<Animation>().Play("player-walk");
				if(!GetComponent<AudioSource>().isPlaying){
					GetComponent<AudioSource>().Play();
				}
				if((Random.value > 0.9f && stressTimer >= 120) && Application.loadedLevelName == "Dungeon"){
					if(PlayerPrefs.GetInt("Level") == 6 || PlayerPrefs.GetInt("Level") == 7){
						AudioSource.PlayClipAtPoint(footstepsMetalStress[Random.Range(0, footstepsMetalStress.Length)], transform.position);
						stressTimer = 0;
					}
				}
			}else{
				GetComponent<AudioSource>().Pause();
			}
			
			bool sliding = false;
			
			// Sliding is set by a surface steeper than slideLimit below the player; if the short
			// ray misses, a second ray is cast down from just above the last controller contact
			// point.
			if(Physics.Raycast(myTransform.position, -Vector3.up, out hit, rayDistance)){
				if(Vector3.Angle(hit.normal, Vector3.up) > slideLimit){
					sliding = true;
				}
			}else{
				Physics.Raycast(contactPoint + Vector3.up, -Vector3.up, out hit);
				if(Vector3.Angle(hit.normal, Vector3.up) > slideLimit){
					sliding = true;
				}
			}
			
			// Landing is handled on the first grounded frame after a fall, but is deferred inside
			// the stairs trigger so that stepping down stairs isn't treated as a fall.
			if(falling && !onStairs){
				falling = false;
				GetComponent<AudioSource>().mute = false;
				// The landing sound plays if the drop exceeded 0.02 units or the player ended
				// higher than they started.
				if(fallStartLevel - myTransform.position.y > 0.02f || fallStartLevel - myTransform.position.y < 0f){
					if(!inWater){
						if(Application.loadedLevelName == "Main"){
							AudioSource.PlayClipAtPoint(jumpLand, transform.position);
						}
						if(Application.loadedLevelName == "Dungeon"){
							AudioSource.PlayClipAtPoint(jumpLand, transform.position);
						}
						if(Application.loadedLevelName == "End"){
							AudioSource.PlayClipAtPoint(jumpLandStone, transform.position);
						}
					}else{
						AudioSource.PlayClipAtPoint(jumpLandWater, transform.position);
					}
				}
				// E.g. starting at y 15 and landing at y 3 is a 12-unit fall, which is over the
				// default threshold of 10.
				if(myTransform.position.y < fallStartLevel - fallingDamageThreshold)
					FallingDamageAlert (fallStartLevel - myTransform.position.y);
			}
			
			if(controller.velocity.magnitude > 0.5f && falling && onStairs){
				GetComponent<AudioSource>().mute = false;
			}
			
			// Unless godMode is set on ThePlayer's Health, exhaustion fades the view, shocks the
			// heart rate and adds a tutorial note once, keyed by tutorial3. It also raises
			// antiBunnyHopFactor to 1000, so a jump then needs 1000 frames with Jump released.
			if(stamina <= 0 && !GameObject.Find("ThePlayer").GetComponent<Health>().godMode){
				stamina = 0;
				noStamina = true;
				CameraFade.StartAlphaFade(Color.black, true, 5, 0);
				HeartRate.heartShock = true;
				antiBunnyHopFactor = 1000;
				if(PlayerPrefs.GetInt("tutorial3") == 0){
					GameManager.GetComponent<TextDisplay>().foundNotes.Add("Don't forget to save your stamina");
					PlayerPrefs.SetInt("tutorial3", 1);
				}
				GameStats.TotalBreath();
			}
			
			if(noStamina){
				// While exhausted, walk speed is stamina times frame time, clamped to 0..1; e.g.
				// stamina 50 at 0.016 s gives 0.8, and stamina 0 stops the player.
				walkSpeed = Mathf.Lerp(0, 1, stamina*Time.deltaTime);
			}
			
			// Exhaustion ends only at full stamina; at the 5-per-second refill below, that takes
			// 20 seconds from zero.
			if(stamina >= 100){
				stamina = 100;
				noStamina = false;
				antiBunnyHopFactor = 1;
			}
			
			// Walk speed is 0.5 backward and 1 forward, but this is skipped while exhausted so the
			// stamina-based speed isn't overwritten.
			if(VirtualJoystickRegion.VJRnormals.y < 0 && !noStamina){
				walkSpeed = 0.5f;
			}
			if(VirtualJoystickRegion.VJRnormals.y > 0 && !noStamina){
				walkSpeed = 1f;
			}
		    
			// Hold-to-run branch; it is skipped for ThePlayer02 and in the Continue scene.
			if(!toggleRun && allowRun && transform.name != "ThePlayer02" && Application.loadedLevelName != "Continue"){
				speed = (CrossPlatformInputManager.GetButton("AutoRun") && inputY > 0 && !noStamina && !inWater)? runSpeed : walkSpeed;
				Camera.main.GetComponent<Animation>()["player-walk"].speed = (CrossPlatformInputManager.GetButton("AutoRun") && inputY > 0 && !noStamina && !inWater)? 1.5f : 1.0f;
				GetComponent<AudioSource>().pitch = (CrossPlatformInputManager.GetButton("AutoRun") && inputY > 0 && !noStamina)? 2.0f : 1.2f;
				// Running while moving faster than 1 unit per second drains 8 stamina per second;
				// every other case refills it at 5 per second.
				stamina = (CrossPlatformInputManager.GetButton("AutoRun") && inputY > 0 && !noStamina && !inWater && controller.velocity.magnitude > 1f)? stamina -= 8f *Time.deltaTime : stamina += 5f *Time.deltaTime;
			}
			
			if(transform.name == "ThePlayer02"){
				speed = walkSpeed;
			}
           
			// Flipping the normal's y and orthonormalizing against it gives a unit vector along
			// the surface pointing downhill, which is then scaled by slideSpeed. Clearing
			// playerControl keeps air control off after sliding off an edge.
			if((sliding && slideWhenOverSlopeLimit) || (slideOnTaggedObjects && hit.collider.tag == "Slide")) {
					Vector3 hitNormal = hit.normal;
					moveDirection = new Vector3(hitNormal.x, -hitNormal.y, hitNormal.z);
					Vector3.OrthoNormalize (ref hitNormal, ref moveDirection);
					moveDirection *= slideSpeed;
					playerControl = false;
                }
            else if(MapCam.theMap || NewspaperCam.theNewspaper || NoteCam.theNote){
						moveDirection.x = 0;
						moveDirection.z = 0;
            }else{
					// The downward antiBumpFactor holds the controller against slopes and steps;
					// it is scaled by speed too, e.g. 0.75 at walk speed 6 gives -4.5.
					moveDirection = new Vector3(inputX * inputModifyFactor, -antiBumpFactor, inputY * inputModifyFactor);
					moveDirection = myTransform.TransformDirection(moveDirection) * speed;
					playerControl = true;
				}
			
			// Holding Jump never re-jumps, because the timer is reset to 0 on each jump and only
			// grows on frames with the button released.
			if(!CrossPlatformInputManager.GetButton("Jump")){
				jumpTimer++;
			}
			else if(jumpTimer >= antiBunnyHopFactor && transform.name != "ThePlayer02" && Application.loadedLevelName != "Continue" && !MapCam.theMap && !NewspaperCam.theNewspaper && !NoteCam.theNote){
					if(!inWater){
						AudioSource.PlayClipAtPoint(jump, transform.position);
					}else{
						AudioSource.PlayClipAtPoint(jumpWater, transform.position);
					}
				moveDirection.y = jumpSpeed;
				jumpTimer = 0;
				// Each jump costs a flat 25 stamina.
				stamina -= 25f;
				GameStats.TotalJump();
					}
			
		}
		else {
			// On the first airborne frame, records the start height and mutes footsteps until
			// landing.
			if(!falling) {
				falling = true;
				fallStartLevel = myTransform.position.y;
				GetComponent<AudioSource>().mute = true;
			}
			
			// Air control steers only when the last grounded frame was under player control and
			// not sliding.
			if(airControl && playerControl) {
				moveDirection.x = inputX * speed * inputModifyFactor;
				moveDirection.z = inputY * speed * inputModifyFactor;
				moveDirection = myTransform.TransformDirection(moveDirection);
			}
		}
		
		moveDirection.y -= gravity * Time.deltaTime;
		
		// The next frame counts as grounded only if this move touched something below.
		grounded = (controller.Move(moveDirection * Time.deltaTime) & CollisionFlags.Below) != 0;

		// Toggle mode flips between walk and run speed on the press frame; the hold-to-run branch
		// is skipped when toggleRun is set.
		if(toggleRun && grounded && CrossPlatformInputManager.GetButtonDown("Run")) {
			speed = (speed == walkSpeed? runSpeed : walkSpeed);
		}
	}

	void OnControllerColliderHit (ControllerColliderHit hit) {
		contactPoint = hit.point;
	}
	
	void FallingDamageAlert (float fallDistance) {

	}
	
	
	/// <summary>
	/// onStairs stays true while inside a trigger named Stairs Border and clears on exit.
	/// </summary>
	void OnTriggerStay (Collider other){
		if(other.gameObject.name == "Stairs Border"){
			onStairs = true;
		}
	}
	void OnTriggerExit (Collider other){
		if(other.gameObject.name == "Stairs Border"){
			onStairs = false;
		}
	}
}
