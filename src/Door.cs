/*
 * Drives one door's sounds, animations and scare effects, with separate entry points for metal,
 * wood and elevator doors. Awake rolls random values, hides the dial children on most doors and,
 * in the Main scene, unlocks or opens particular rooms based on the saved Level preference and
 * that level's scare flag. The public methods set flags such as open, unlocked, forceClose and
 * showLockedNumber, add lines to the Game Manager's QueryDisplay foundNotes list, and set trigger
 * fields on other objects found by name. Several reach the player through Camera.main, its parent
 * and their Shake and Health components.
 */
using UnityEngine;

public class Door : MonoBehaviour {

	public bool open;
	public bool unlocked;
	public bool locked;
	public int roomNumber;
	public bool mimic;
	public int mimicOption;
	public bool doorScare;
	public bool forceClose;
	public bool showLockedNumber;
	
	public AudioClip [] openDoorSound;
	public AudioClip closeDoorSound;
	public AudioClip	bangDoorSound;
	public AudioClip	bashOpenDoorSound;
	public AudioClip	talkDoorSound;
	public AudioClip	screamDoorSound;
	public AudioClip	rattleDoorSound;
	public AudioClip	spikeDoorSound;
	public AudioClip	elevatorOpenDoorSound;
	public AudioClip	elevatorCloseDoorSound;
	public AudioClip	lockedDoorSound;

	/// <summary>
	/// Found by name in Awake. WoodDoorLocked needs this object to exist and to carry a
	/// QueryDisplay.
	/// </summary>
	protected GameObject GameManager;
	protected int randomDoorLockedString;
	protected int randomDoorBlockedString;
	
	public float lockCounter;
	
	void Awake () 
	{

		GameManager = GameObject.Find("Game Manager");
		// The integer overload of Random.Range excludes the max, so lockCounter is 1 or 2.
		lockCounter = Random.Range(1, 3);
		
		// Dials stay visible only on objects named exactly "Wood Door Main" or "Elevator Door".
		// Every other door needs Dial01 and Dial02 children, or FindChild returns null and the
		// .gameObject access throws.
		if(transform.name != "Wood Door Main" && transform.name != "Elevator Door") 
		{	
			transform.FindChild("Dial01").gameObject.SetActive(false);
			transform.FindChild("Dial02").gameObject.SetActive(false);
		}
		
		if (mimic == true) 
		{
			// Gives 0, 1 or 2, and is rolled only when mimic is already true.
			mimicOption = Random.Range(0, 3);	
		}	
		
		// A LevelNScare value of 0 means that level's room scare is still pending, so its door is
		// opened up for it.
		if(Application.loadedLevelName == "Main") 
		{	
			// UNLOCK DOOR 313 if Room 313 Scare has not been done yet...
			if(PlayerPrefs.GetInt("Level") == 2 && roomNumber == 313 && PlayerPrefs.GetInt("Level2Scare") == 0) 
			{		
                locked = false;
			}
			
			// UNLOCK DOOR 304 if Room 304 Scare has not been done yet...
			if(PlayerPrefs.GetInt("Level") == 3 && roomNumber == 304 && PlayerPrefs.GetInt("Level3Scare") == 0) 
			{
                locked = false;
			}
			// UNLOCK DOOR 306 if Room 304 Scare has not been done yet...
			if(PlayerPrefs.GetInt("Level") == 3 && PlayerPrefs.GetInt("Level3Scare") == 0 && roomNumber == 306) 
			{
                locked = false;
                open = true;
			}
			
			
			// && binds tighter than ||, so this reads as any level from 4 to 7 whose own
			// LevelNScare is still 0.
			if(PlayerPrefs.GetInt("Level") == 4 && PlayerPrefs.GetInt("Level4Scare") == 0 
				|| PlayerPrefs.GetInt("Level") == 5 && PlayerPrefs.GetInt("Level5Scare") == 0
				|| PlayerPrefs.GetInt("Level") == 6 && PlayerPrefs.GetInt("Level6Scare") == 0
				|| PlayerPrefs.GetInt("Level") == 7 && PlayerPrefs.GetInt("Level7Scare") == 0) 
			{
				if(roomNumber == 306) 
				{
					locked = false;
					open = true;
					// The open animation plays on the parent and the mesh collider is turned off,
					// so door 306 starts visibly open and no longer blocks or takes clicks.
					transform.parent.GetComponent<Animation>().Play("wood-door-open");
					transform.GetComponent<MeshCollider>().enabled = false;
				}
			}
			
			
			
			// UNLOCK DOOR 311 if Room 311 Scare has not been done yet...
			if(PlayerPrefs.GetInt("Level") == 4 && roomNumber == 311 && PlayerPrefs.GetInt("Level4Scare") == 0) 
			{
                locked = false;
			}			

			// Delete Room 311 model if scare has been done before...
			if(PlayerPrefs.GetInt("Level") == 4 && roomNumber == 311 && PlayerPrefs.GetInt("Level4Scare") == 1) 
			{
				GameObject.Find("Room 311").gameObject.SetActive(false);
			}

		}
	}

	//METAL
		
	public void DoorOpen() 
	{
		// Picks a random clip from openDoorSound. An empty array makes Random.Range(0, 0) return
		// 0, and the index then throws.
		GetComponent<AudioSource>().PlayOneShot(openDoorSound[Random.Range(0, openDoorSound.Length)]);
		GetComponent<Animation>().Play("metal-door-open");
		GetComponent<ParticleSystem>().Play();
	}
	
	public void DoorClose() 
	{
		GetComponent<AudioSource>().PlayOneShot(closeDoorSound);
		GetComponent<Animation>().Play("metal-door-close");
	}	
	
	//WOOD
	
	public void WoodDoorOpen() 
	{
		// Uses clip and Play rather than PlayOneShot, so each open restarts this source and cuts
		// off whatever it was playing.
		GetComponent<AudioSource>().clip = openDoorSound[Random.Range(0, openDoorSound.Length)];
		GetComponent<AudioSource>().Play();
	
		// If Door 313...
		if (roomNumber == 313 && !GameObject.Find("Room 313 Audio").GetComponent<AudioSource>().isPlaying) 
		{
            GameObject.Find("GirlRun Trigger").GetComponent<GirlRun>().girlRunTrigger = true;
            GetComponent<Collider>().enabled = false;
            GameObject.Find("Room 313 Audio").GetComponent<AudioSource>().Play();
            GameObject.Find("Beachball").GetComponent<Animation>().Play("beachball");
		}
		
		// If Door 311...
		if (roomNumber == 311) 
		{
            GameObject.Find("Ghost Trigger").GetComponent<GhostSkullTrigger>().ghostSkullTrigger = true;
		}
	}

    public void WoodDoorOpenWhisper() 
	{	
        GameObject.Find("Room 304 Audio").GetComponent<AudioSource>().Play();
        GetComponent<Collider>().enabled = false;
        GameObject.Find("LightsOff Trigger").GetComponent<LightsOff>().lightsOffTrigger = true;
	}
	
	public void WoodDoorClose() 
	{
		GetComponent<AudioSource>().PlayOneShot(closeDoorSound);	
	}
	
	public void WoodDoorLocked() 
	{
		GetComponent<AudioSource>().PlayOneShot(lockedDoorSound);
		// Set on every locked attempt, before a note is chosen.
		showLockedNumber = true;
		
		// Room numbers above 0 get locked-room lines, some quoting the number. A number of 0 or
		// below is treated as a blocked door with generic lines.
		if (roomNumber > 0) 
		{
			// Gives 0 to 7, one per case, so every roll adds a note. For example, 7 with room 312
			// adds "312 is not my room".
			randomDoorLockedString = Random.Range(0,8);
			switch (randomDoorLockedString) 
			{
			case 0:
				GameManager.GetComponent<QueryDisplay>().foundNotes.Add("You don't have the key to Room " + roomNumber);
				break;
			case 1:
				GameManager.GetComponent<QueryDisplay>().foundNotes.Add("Room " + roomNumber + " is locked...");
				break;
			case 2:
				GameManager.GetComponent<QueryDisplay>().foundNotes.Add("I can't enter right now");
				break;
			case 3:
				GameManager.GetComponent<QueryDisplay>().foundNotes.Add("I need the key");
				break;
			case 4:
				GameManager.GetComponent<QueryDisplay>().foundNotes.Add("That's not my room");
				break;
			case 5:
				GameManager.GetComponent<QueryDisplay>().foundNotes.Add("I shouldn't disturb them");
				break;
			case 6:
				GameManager.GetComponent<QueryDisplay>().foundNotes.Add("I better not");
				break;
			case 7:
				GameManager.GetComponent<QueryDisplay>().foundNotes.Add(roomNumber + " is not my room");
				break;				
			}
		}
		else 
		{
			// Gives 0 to 3, matching the four cases.
			randomDoorBlockedString = Random.Range(0,4);
			switch (randomDoorBlockedString) 
			{
			case 0:
				GameManager.GetComponent<QueryDisplay>().foundNotes.Add("I think the door is stuck...");
				break;
			case 1:
				GameManager.GetComponent<QueryDisplay>().foundNotes.Add("Something is blocking the door on the other side...");
				break;
			case 2:
				GameManager.GetComponent<QueryDisplay>().foundNotes.Add("I can't move it...");
				break;
			case 3:
				GameManager.GetComponent<QueryDisplay>().foundNotes.Add("The door handle won't move...");
				break;
			}		
		}	
	}

	// ELEVATOR
	
	public void ElevatorDoorOpen() 
	{	
		// PlayClipAtPoint uses a temporary source at the door's position, not this object's
		// AudioSource.
		AudioSource.PlayClipAtPoint(elevatorOpenDoorSound, transform.position);

	}
	
	public void ElevatorDoorClose() 
	{
		AudioSource.PlayClipAtPoint(elevatorCloseDoorSound, transform.position);		
	}

	public void ElevatorForceDoorClose() 
	{
		AudioSource.PlayClipAtPoint(elevatorCloseDoorSound, transform.position);
		// Differs from ElevatorDoorClose only by setting forceClose.
		forceClose = true;
	}
	
	// DOOR SCARES

	public void DoorSmoke() 
	{
		GetComponent<ParticleSystem>().Play();		
	}
	
	public void DoorBang() 
	{
		// Needs a "Dust" child under the main camera's parent and a Shake component on the camera.
		Camera.main.transform.parent.FindChild("Dust").GetComponent<ParticleSystem>().Play();	
		Camera.main.GetComponent<Shake>().shakeAmount = 0.04f;
		Camera.main.GetComponent<Shake>().shake = 0.2f;		
		GetComponent<AudioSource>().PlayOneShot(bangDoorSound);
	}

	
	/// <summary>
	/// Same as DoorBang, except the bang plays at the door's position instead of on this door's own
	/// source.
	/// </summary>
	public void DoorBangClose() 
	{
		Camera.main.transform.parent.FindChild("Dust").GetComponent<ParticleSystem>().Play();	
		Camera.main.GetComponent<Shake>().shakeAmount = 0.04f;
		Camera.main.GetComponent<Shake>().shake = 0.2f;		
		AudioSource.PlayClipAtPoint(bangDoorSound, transform.position);		
	}
	
	public void DoorHeartbeat() 
	{
		// Sets a static flag on HeartRate. The rattle, spike and scream scares set it too.
		HeartRate.heartShock = true;
	}
	
	public void DoorTalk() 
	{
		AudioSource.PlayClipAtPoint(talkDoorSound, transform.position);
	}
	
	public void DoorRattle() 
	{
		HeartRate.heartShock = true;
		AudioSource.PlayClipAtPoint(rattleDoorSound, transform.position);		
	}
	
	public void DoorSpikes() 
	{
		HeartRate.heartShock = true;
		AudioSource.PlayClipAtPoint(spikeDoorSound, transform.position);		
		// Deals 10 damage through the Health found on the camera or its parents, and shakes harder
		// and longer than DoorBang (0.08 for 0.5).
		Camera.main.transform.GetComponentInParent<Health>().Attack(10);
		Camera.main.GetComponent<Shake>().shakeAmount = 0.08f;
		Camera.main.GetComponent<Shake>().shake = 0.5f;
	}
	
	public void DoorScream() 
	{
		// Uses the "Dust" child of the door's own parent, not the camera's.
		transform.parent.FindChild("Dust").GetComponent<ParticleSystem>().Play();
		HeartRate.heartShock = true;
		AudioSource.PlayClipAtPoint(screamDoorSound, transform.position);
	}	
	
	public void DoorBashOpen() 
	{
		GetComponent<AudioSource>().PlayOneShot(bashOpenDoorSound);
		open = true; 
		unlocked = true;
		// The null check skips the unblock when no object named Mary is in the scene.
		if (GameObject.Find("Mary") != null) 
		{
			GameObject.Find("Mary").GetComponent<MaryAI>().blocked = false;
		}
	}
}
