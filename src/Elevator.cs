using UnityEngine;
using System.Collections;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Drives one elevator shaft. The inspector flags choose the role: entrance (arriving), exit
/// (leaving) or hotel entrance. Most state is protected so subclasses can reuse the movement and
/// scare flow.
/// </summary>
public class Elevator : MonoBehaviour{

	//set in insepctor
	public bool elevatorEntrance;
	public bool elevatorExit;
	public bool elevatorHotelEntrance;
	public AudioClip doorOpen;
	public AudioClip doorClose;
	public AudioClip suddenStop;
	public AudioClip metalStress;
	public AudioClip drop;
	public AudioClip elevatorTwang;
	public AudioClip dropCrash;

	//protected so child's can access
	protected bool canMove;
	protected float speed;
	public bool showText;
	protected float showTextTimer;
	/// <summary>
	/// Added to speed on every FixedUpdate while moving. The Lerp factor therefore grows linearly,
	/// so the ride starts slowly and speeds up.
	/// </summary>
	protected float speedIncrease = 0.05f;
	protected int currentLevel;
	/// <summary>
	/// Multiplies the Lerp factor on the scare route only. dropElevator raises it to 25 so the
	/// second half of that ride takes a few physics steps instead of seconds.
	/// </summary>
	protected int elevatorSpeed = 2;

	protected bool randomElevatorScare;
	protected bool continueElevator;

	//used to load the next scene
	protected AsyncOperation async;

	protected int randomScareChoice;
	protected bool randomScareInProgress;

	/// <summary>
	/// Set once the saved level has been advanced. It keeps the level from being incremented twice
	/// when both exit branches in FixedUpdate fire.
	/// </summary>
	protected bool changeLevel;

	public void StartLoading(){

		//starts load and deactivates the scene
		StartCoroutine("load");
	}

	/// <summary>
	/// Scene 2 is loaded in the background but held inactive. It only appears once ActivateScene
	/// sets allowSceneActivation, and until then the operation does not finish.
	/// </summary>
	IEnumerator load(){

		async = Application.LoadLevelAsync(2);
		async.allowSceneActivation = false;

		yield return async;
	}

	/// <summary>
	/// Requires StartLoading to have run first, because async is only assigned inside load.
	/// </summary>
	public void ActivateScene(){

		async.allowSceneActivation = true;
	}
	
	// Use this for initialization
	void Start () {

		//do the scare if the level hasn't been completed before
		if(elevatorEntrance == true){

			// The random scare is only considered while none of the five scares has been recorded.
			// Each scare coroutine sets its own key once it has played.
			if(PlayerPrefs.GetInt("ElevatorScare01") == 0 && PlayerPrefs.GetInt("ElevatorScare02") == 0 && PlayerPrefs.GetInt("ElevatorScare03") == 0 && PlayerPrefs.GetInt("ElevatorScare04") == 0 && PlayerPrefs.GetInt("ElevatorScare05") == 0){
				if(PlayerPrefs.GetInt("Level") == 1 || PlayerPrefs.GetInt("Level") == 2 || PlayerPrefs.GetInt("Level") == 3 || PlayerPrefs.GetInt("Level") == 6 || PlayerPrefs.GetInt("Level") == 7){
					
					// Gives roughly a one-in-five chance of a scare ride.
					randomElevatorScare = Random.value > 0.8f;
					
					//temporary
					randomElevatorScare = false;
				}
			}

			StartCoroutine(elevatorDown());
		}

		// Captured once at scene start. The exit code advances to this value + 1 rather than
		// re-reading the saved level.
		currentLevel = PlayerPrefs.GetInt("Level");

		// On levels 4 and 5 the arriving car starts below the floor at -8 and rises. Exit and
		// hotel cars keep their placed height.
		if(PlayerPrefs.GetInt("Level") == 4 || PlayerPrefs.GetInt("Level") == 5){
			if(transform.GetComponentInParent<Elevator>().elevatorExit == false){
				if(transform.GetComponentInParent<Elevator>().elevatorHotelEntrance == false){

					//move elevator
					transform.position = new Vector3(transform.position.x, -8f, transform.position.z);
				}
			}
		}

		//setting the player to be in the elevator at the end on reload (it be sweet)
		if(PlayerPrefs.GetInt("Level") == 8){
			// Only moves the player when Level 8 is reloaded into the End scene, so the player
			// starts inside the lowered car.
			if(Application.loadedLevelName == "End"){
				GameObject.Find("ThePlayer02").transform.position = new Vector3(GameObject.Find("ThePlayer02").transform.position.x,-12.64f,GameObject.Find("ThePlayer02").transform.position.z);
			}
		}
	}
	
	// Update is called once per frame
	void FixedUpdate () {


		// Counts down to just below zero and then re-enables showText. Exit sets the timer to 10,
		// so the exit hints can appear at most once every 10 seconds.
		if(showTextTimer >= 0){
			// Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so this runs at a
			// steady rate.
			showTextTimer -= (1 * Time.deltaTime);
		}else{
			showText = true;
		}

		if(canMove == true){

			//increases speed as the elevator goes down
			speed += speedIncrease;

			if(elevatorEntrance == true){


				if(randomElevatorScare == false){
					
					// Every Lerp here is recomputed from a fixed start point, not stepped from the
					// current position. Lerp clamps t at 1, so the car lands exactly on 0.2. At a
					// 0.02 s step, t = speed * 0.02 reaches 1 when speed is 50, which takes 1000
					// steps or 20 s.
					if(PlayerPrefs.GetInt("Level") == 1 || PlayerPrefs.GetInt("Level") == 2 || PlayerPrefs.GetInt("Level") == 3 || PlayerPrefs.GetInt("Level") == 6 || PlayerPrefs.GetInt("Level") == 7){

						//move elevator
						transform.position = new Vector3(transform.position.x, Mathf.Lerp(8f,0.2f,speed * Time.deltaTime), transform.position.z);
					}
					
					
					if(PlayerPrefs.GetInt("Level") == 4 || PlayerPrefs.GetInt("Level") == 5){

						//move elevator
						transform.position = new Vector3(transform.position.x, Mathf.Lerp(-8f,0.2f,speed * Time.deltaTime), transform.position.z);

						
						//turn off trigger to kill the player
						transform.parent.FindChild("Fall Trigger").GetComponent<Collider>().enabled = false;

						//play smoke if it isn't
						if(transform.parent.FindChild("Bottom").FindChild("Sides Smoke").GetComponent<ParticleSystem>().isPlaying == false){
							transform.parent.FindChild("Bottom").FindChild("Sides Smoke").GetComponent<ParticleSystem>().Play();
						}

					}
					
					
				}else{

					// The scare ride stops halfway at y 4 and then resumes from 4. With
					// elevatorSpeed 2, t = speed * 2 * 0.02 reaches 1 at speed 25, which is 500
					// steps or 10 s per half.
					if(continueElevator == false){

						//move elevator
						transform.position = new Vector3(transform.position.x, Mathf.Lerp(8f,4f,speed * elevatorSpeed * Time.deltaTime), transform.position.z);
					}else{

						//move elevator
						transform.position = new Vector3(transform.position.x, Mathf.Lerp(4f,0.2f,speed * elevatorSpeed * Time.deltaTime), transform.position.z);
					}
				}

				//shake camera
				Camera.main.GetComponent<Shake>().shake = speed;
				Camera.main.GetComponent<Shake>().shakeAmount = 0.005f;

				//play looping elevator sound if it isn't
				if(GetComponent<AudioSource>().isPlaying == false){
					GetComponent<AudioSource>().Play ();
				}

				//stop map
				MapCam.theMap = false;
				
				//if close enough to target position, go to y of 0.2f
				if(transform.position.y <= (0.2f)){
					// Snaps the car to 0.2 when it is within 0.02 of it. The arrival block below
					// tests for exact equality and would otherwise depend on Lerp landing exactly
					// on the value.
					if(transform.position.y >= (0.2f - 0.02f)){

						transform.position = new Vector3(transform.position.x, 0.2f, transform.position.z);
					}
				}

				// Runs only once, because canMove is cleared inside. The next FixedUpdate then
				// skips the whole moving block, so the goals are not added again.
				if(transform.position.y == 0.2f){

					//sets the text and queries depending on the level
					if(PlayerPrefs.GetInt("Level") == 1){

						GameObject.Find("Game Manager").GetComponent<TextDisplay>().foundNotes.Add("EXPLORE THE BASEMENT FOR CLUES");
						GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("What kind of basment is this?!");
						GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("I should look around for clues about this place...");

						PlayerPrefs.SetInt("Level1Scare", 1);
					} 

					if(PlayerPrefs.GetInt("Level") == 2){

						GameObject.Find("Game Manager").GetComponent<TextDisplay>().foundNotes.Add("FIND MORE CLUES");
						GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("Hmm...the walls have changed");
						GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("...there has to be more clues");
					} 

					if(PlayerPrefs.GetInt("Level") == 3){

						GameObject.Find("Game Manager").GetComponent<TextDisplay>().foundNotes.Add("AVOID THE TRAPS");
						GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("The dungeon grows stronger...");
						GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("...it doesn't want me to leave");
					} 

					// Levels 4 and 5 share the same text and both start the countdown timer.
					if(PlayerPrefs.GetInt("Level") == 4 || PlayerPrefs.GetInt("Level") == 5){

						GameObject.Find("Game Manager").GetComponent<TextDisplay>().foundNotes.Add("ESCAPE THE DUNGEON BEFORE IT BURNS");
						GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("This looks like a hotel... I need to hurry...");
						GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("it doesn't look like this floor will survive long...");

						//start timer
						GameObject.Find("Game Manager").GetComponent<Timer>().startTimer = true;
					} 

					if(PlayerPrefs.GetInt("Level") == 6){

						GameObject.Find("Game Manager").GetComponent<TextDisplay>().foundNotes.Add("GET OUT OF THE UNDERWORLD");
						GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("This is no dungeon...");
						GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("Is this... hell?");
					} 

					if(PlayerPrefs.GetInt("Level") == 7){
						GameObject.Find("Game Manager").GetComponent<TextDisplay>().foundNotes.Add("ESCAPE THIS NIGHTMARE");
						GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("I need to watch my step...");
						GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("I'm so close...");
					} 

					if(PlayerPrefs.GetInt("Level") == 8){
						GameObject.Find("Game Manager").GetComponent<TextDisplay>().foundNotes.Add("FIND A WAY OUT");
						GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("Is this a Subway Station?");
						GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("Nothing makes any sense...");
					} 

					if(PlayerPrefs.GetInt("Level") == 9){
						GameObject.Find("Game Manager").GetComponent<TextDisplay>().foundNotes.Add("COLLECT AS MANY SKULLS AS YOU CAN");
						GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("I need to stay alive...");
						GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("Sparking my lighter will help...");

						//start timer
						GameObject.Find("Game Manager").GetComponent<Timer>().startTimer = true;
						GameObject.Find("Game Manager").GetComponent<Timer>().hellmode = true;
					} 


					//stops ticking when elevator stops
					GetComponent<AudioSource>().Stop();

					//slam the camera down
					Camera.main.GetComponent<Shake>().shakeAmount = 0.08f;
					Camera.main.GetComponent<Shake>().shake = 0.2f;
					
					//plays the dust
					Camera.main.transform.parent.FindChild("Dust").GetComponent<ParticleSystem>().Play();
					
					//play hinge creak
					if(PlayerPrefs.GetInt("Level") != 100){
						AudioSource.PlayClipAtPoint(doorOpen,transform.position);
					}

					// Stops movement before the borders are released, so this arrival block cannot
					// repeat.
					canMove = false;

					//deactivates all shadow corpses
					foreach (Transform child in transform.parent.FindChild("ShadowCorpseIdle")) {
						child.gameObject.SetActive(false);
					}

					//deletes one of the borders so that the player can get out
					if(GameObject.Find("Entrance").transform.FindChild("Elevator Border").GetComponent<ElevatorCollision>().runOnce == false){
						GameObject.Find("Entrance").transform.FindChild("Elevator Border").GetComponent<ElevatorCollision>().runOnce = true;
					}

					//deletes one of the borders so that the player can get out
					if(GameObject.Find("Exit").transform.FindChild("Elevator Border").GetComponent<ElevatorCollision>().runOnce == false){
						GameObject.Find("Exit").transform.FindChild("Elevator Border").GetComponent<ElevatorCollision>().runOnce = true;
					}
				}

				// Exact equality works here because Lerp clamps to its end value of 4 on the first
				// half of the scare ride. It can only hit while continueElevator is false, since
				// the second half starts at 4 and moves toward 0.2.
				if(transform.position.y == 4f){

					if(continueElevator == false){

						//stop looping elevator sound
						GetComponent<AudioSource>().Pause();
						
						//shake camera
						Camera.main.GetComponent<Shake>().shakeAmount = 0.08f;
						Camera.main.GetComponent<Shake>().shake = 0.5f;
						
						//play dust
						Camera.main.transform.parent.FindChild("Dust").GetComponent<ParticleSystem>().Play();
						
						//play suden stop sound
						AudioSource.PlayClipAtPoint(suddenStop,transform.position);
						
						canMove = false;
						
						// Resets the Lerp factor so the second half of the ride starts at y 4
						// instead of jumping to its end.
						speed = 0f;

						if(randomScareInProgress == false){

							//choose a random scare
							randomScareChoice = Random.Range(0,5);

							if(randomScareChoice == 0){
								StartCoroutine(showMaryElevator());
							}
							
							if(randomScareChoice == 1){
								StartCoroutine(suddenStopElevator());
							}
							
							if(randomScareChoice == 2){
								StartCoroutine (whisperElevator());
							}
							
							if(randomScareChoice == 3){
								StartCoroutine (maryCrawlElevator());
							}
							
							if(randomScareChoice == 4){
								StartCoroutine(dropElevator());
							}
						}
					}

				}
				
				

			}

			if(elevatorExit == true){

				if(PlayerPrefs.GetInt("Level") == 4 || PlayerPrefs.GetInt("Level") == 5){
					// Leaving levels 4 and 5 goes down to -8. Every other level goes up to 8,
					// which mirrors how the arriving car moves.
					transform.position = new Vector3(transform.position.x,Mathf.Lerp(0.2f,-8f,speed * Time.deltaTime),transform.position.z);
				}else{
					transform.position = new Vector3(transform.position.x,Mathf.Lerp(0.2f,8f,speed * Time.deltaTime),transform.position.z);
				}

				//shake camera
				Camera.main.GetComponent<Shake>().shake = speed;
				Camera.main.GetComponent<Shake>().shakeAmount = 0.005f;

				//play looping elevator sound if it isn't
				if(GetComponent<AudioSource>().isPlaying == false){
					GetComponent<AudioSource>().Play ();
				}

				//stop map
				MapCam.theMap = false;

				//when the sound reaches 0, start new scene
				if(AudioListener.volume <= 0 && Camera.main.transform.GetComponentInParent<Health>().dead == false){

					//record the film if the artifact was collected
					if(PlayerPrefs.GetInt("Level") == 4){
						if(Inventory.artifact == 1){
							// The film is counted only the first time, so GameStats.TotalFilm is
							// not called again when the level is replayed.
							if(PlayerPrefs.GetInt("Level4Film") == 0){
								PlayerPrefs.SetInt("Level4Film", 1);
								GameStats.TotalFilm();
							}
						}
					}
					if(PlayerPrefs.GetInt("Level") == 5){
						if(Inventory.artifact == 1){
							if(PlayerPrefs.GetInt("Level5Film") == 0){
								PlayerPrefs.SetInt("Level5Film", 1);
								GameStats.TotalFilm();
							}
						}
					}
					
					//check if each level has the newspaper and add to newspaper set
					if(PlayerPrefs.GetInt("Level") == 1){
						if(Inventory.newspaper == 1){
							PlayerPrefs.SetInt("Level1Newspaper", 1);
						}
					}
					if(PlayerPrefs.GetInt("Level") == 2){
						if(Inventory.newspaper == 1){
							PlayerPrefs.SetInt("Level2Newspaper", 1);
						}
					}
					if(PlayerPrefs.GetInt("Level") == 3){
						if(Inventory.newspaper == 1){
							PlayerPrefs.SetInt("Level3Newspaper", 1);
						}
					}
					if(PlayerPrefs.GetInt("Level") == 4){
						if(Inventory.newspaper == 1){
							PlayerPrefs.SetInt("Level4Newspaper", 1);
						}
					}
					if(PlayerPrefs.GetInt("Level") == 5){
						if(Inventory.newspaper == 1){
							PlayerPrefs.SetInt("Level5Newspaper", 1);
						}
					}
					if(PlayerPrefs.GetInt("Level") == 6){
						if(Inventory.newspaper == 1){
							PlayerPrefs.SetInt("Level6Newspaper", 1);
						}
					}
					if(PlayerPrefs.GetInt("Level") == 7){
						if(Inventory.newspaper == 1){
							PlayerPrefs.SetInt("Level7Newspaper", 1);
						}
					}
					
					//set newspaper set to complete if all levels have paper
					if(PlayerPrefs.GetInt("Level1Newspaper") == 1 && PlayerPrefs.GetInt("Level2Newspaper") == 1 && PlayerPrefs.GetInt("Level3Newspaper") == 1 && PlayerPrefs.GetInt("Level4Newspaper") == 1 && PlayerPrefs.GetInt("Level5Newspaper") == 1 && PlayerPrefs.GetInt("Level6Newspaper") == 1 && PlayerPrefs.GetInt("Level7Newspaper") == 1 && Inventory.newspaper == 1){
						
						PlayerPrefs.SetInt("Newspaper Set Complete",1234567);
					}
					
					//resets the current items after the level is over
					Inventory.Reset();

					
					//add to the programmed level for next elevator
					//if bouncing elevator, dont add to level
					if(changeLevel == false){
						// Only story levels 1 to 7 advance. The level is set to currentLevel + 1,
						// the value read at scene start.
						if(PlayerPrefs.GetInt("Level") == 1 || PlayerPrefs.GetInt("Level") == 2 || PlayerPrefs.GetInt("Level") == 3 || PlayerPrefs.GetInt("Level") == 4 || PlayerPrefs.GetInt("Level") == 5 || PlayerPrefs.GetInt("Level") == 6 || PlayerPrefs.GetInt("Level") == 7){ 
							
							//change to the next level
							PlayerPrefs.SetInt("Level",currentLevel + 1);

							//set longest dungeon time
							if(Time.timeSinceLevelLoad >= PlayerPrefs.GetFloat("longestDungeonTime")){
								PlayerPrefs.SetFloat("longestDungeonTime",Time.timeSinceLevelLoad);
							}

							//set quickest dungeon time
							if(Time.timeSinceLevelLoad <= PlayerPrefs.GetFloat("quickestDungeonTime", Mathf.Infinity)){
								PlayerPrefs.SetFloat("quickestDungeonTime",Time.timeSinceLevelLoad);
							}

							//sets so level + 1 does not get executed twice
							changeLevel = true;

						}
					}

					//activates the first level if the player is in the title level
					if(changeLevel == false){
						// Level 100 is the title scene. Leaving it starts level 1. changeLevel
						// keeps this from running after a story level has just advanced.
						if(PlayerPrefs.GetInt("Level") == 100){
							PlayerPrefs.SetInt("Level",1);
							changeLevel = true;
						}
					}
					
					
					//load end if Level == 8, else ONLY EXECUTES TO SUBWAY NOW
					if(PlayerPrefs.GetInt("Level") == 8){
						
						//if newspaper set is complete and both film lvl4 and lvl5 = 1; load SUBWAY ending
						if(PlayerPrefs.GetInt("Newspaper Set Complete") == 1234567 && PlayerPrefs.GetInt("Level4Film") == 1 && PlayerPrefs.GetInt("Level5Film") == 1){
							Application.LoadLevel(4);
						}else{
							
							//load subway
							Application.LoadLevel(4);
						}
					}else{
						Application.LoadLevel(0);
					}
				}


				//at end of elevator shaft, start new scene
				if(transform.position.y == -8f || transform.position.y == 8f){
					if(Camera.main.transform.GetComponentInParent<Health>().dead == false){

						//record the film if the artifact was collected
						if(PlayerPrefs.GetInt("Level") == 4){
							if(Inventory.artifact == 1){
								if(PlayerPrefs.GetInt("Level4Film") == 0){
									PlayerPrefs.SetInt("Level4Film", 1);
									GameStats.TotalFilm();
								}
							}
						}
						if(PlayerPrefs.GetInt("Level") == 5){
							if(Inventory.artifact == 1){
								if(PlayerPrefs.GetInt("Level5Film") == 0){
									PlayerPrefs.SetInt("Level5Film", 1);
									GameStats.TotalFilm();
								}
							}
						}
						
						//check if each level has the newspaper and add to newspaper set
						if(PlayerPrefs.GetInt("Level") == 1){
							if(Inventory.newspaper == 1){
								PlayerPrefs.SetInt("Level1Newspaper", 1);
							}
						}
						if(PlayerPrefs.GetInt("Level") == 2){
							if(Inventory.newspaper == 1){
								PlayerPrefs.SetInt("Level2Newspaper", 1);
							}
						}
						if(PlayerPrefs.GetInt("Level") == 3){
							if(Inventory.newspaper == 1){
								PlayerPrefs.SetInt("Level3Newspaper", 1);
							}
						}
						if(PlayerPrefs.GetInt("Level") == 4){
							if(Inventory.newspaper == 1){
								PlayerPrefs.SetInt("Level4Newspaper", 1);
							}
						}
						if(PlayerPrefs.GetInt("Level") == 5){
							if(Inventory.newspaper == 1){
								PlayerPrefs.SetInt("Level5Newspaper", 1);
							}
						}
						if(PlayerPrefs.GetInt("Level") == 6){
							if(Inventory.newspaper == 1){
								PlayerPrefs.SetInt("Level6Newspaper", 1);
							}
						}
						if(PlayerPrefs.GetInt("Level") == 7){
							if(Inventory.newspaper == 1){
								PlayerPrefs.SetInt("Level7Newspaper", 1);
							}
						}
						
						//set newspaper set to complete if all levels have paper
						if(PlayerPrefs.GetInt("Level1Newspaper") == 1 && PlayerPrefs.GetInt("Level2Newspaper") == 1 && PlayerPrefs.GetInt("Level3Newspaper") == 1 && PlayerPrefs.GetInt("Level4Newspaper") == 1 && PlayerPrefs.GetInt("Level5Newspaper") == 1 && PlayerPrefs.GetInt("Level6Newspaper") == 1 && PlayerPrefs.GetInt("Level7Newspaper") == 1 && Inventory.newspaper == 1){
							
							PlayerPrefs.SetInt("Newspaper Set Complete",1234567);
						}
						
						//resets the current items after the level is over
						Inventory.Reset();
						
						//add to the programmed level for next elevator
						//if bouncing elevator, dont add to level
						if(changeLevel == false){
							if(PlayerPrefs.GetInt("Level") == 1 || PlayerPrefs.GetInt("Level") == 2 || PlayerPrefs.GetInt("Level") == 3 || PlayerPrefs.GetInt("Level") == 4 || PlayerPrefs.GetInt("Level") == 5 || PlayerPrefs.GetInt("Level") == 6 || PlayerPrefs.GetInt("Level") == 7){ 
								
								//change to the next level
								PlayerPrefs.SetInt("Level",currentLevel + 1);

								//set longest dungeon time
								if(Time.timeSinceLevelLoad >= PlayerPrefs.GetFloat("longestDungeonTime")){
									PlayerPrefs.SetFloat("longestDungeonTime",Time.timeSinceLevelLoad);
								}
								
								//set quickest dungeon time
								if(Time.timeSinceLevelLoad <= PlayerPrefs.GetFloat("quickestDungeonTime", Mathf.Infinity)){
									PlayerPrefs.SetFloat("quickestDungeonTime",Time.timeSinceLevelLoad);
								}

								//sets so level + 1 does not get executed twice
								changeLevel = true;
							}
						}

						//activates the first level if the player is in the title level
						if(changeLevel == false){
							if(PlayerPrefs.GetInt("Level") == 100){
								PlayerPrefs.SetInt("Level",1);
								changeLevel = true;
							}
						}
						
						
						//load end if Level == 8, else ONLY EXECUTES TO SUBWAY NOW
						if(PlayerPrefs.GetInt("Level") == 8){
							
							//if newspaper set is complete and both film lvl4 and lvl5 = 1; load SUBWAY ending
							if(PlayerPrefs.GetInt("Newspaper Set Complete") == 1234567 && PlayerPrefs.GetInt("Level4Film") == 1 && PlayerPrefs.GetInt("Level5Film") == 1){
								Application.LoadLevel(4);
							}else{
								
								//load subway
								Application.LoadLevel(4);
							}
						}else{
							Application.LoadLevel(0);
						}
					}
				}
				

			}

			// The hotel car moves the opposite way from the arriving car on the same level. It
			// starts from 0.7 instead of 0.2.
			if(elevatorHotelEntrance == true){
				if(PlayerPrefs.GetInt("Level") == 1 || PlayerPrefs.GetInt("Level") == 2 || PlayerPrefs.GetInt("Level") == 3 || PlayerPrefs.GetInt("Level") == 6 || PlayerPrefs.GetInt("Level") == 7){
					
					//move elevator
					transform.position = new Vector3(transform.position.x,Mathf.Lerp(0.7f,-8f,speed * Time.deltaTime),transform.position.z);

					//shake camera
					Camera.main.GetComponent<Shake>().shake = speed;
					Camera.main.GetComponent<Shake>().shakeAmount = 0.005f;

					//play looping elevator sound if it isn't
					if(GetComponent<AudioSource>().isPlaying == false){
						GetComponent<AudioSource>().Play ();
					}

				}

				if(PlayerPrefs.GetInt("Level") == 4 || PlayerPrefs.GetInt("Level") == 5){
					
					//move elevator
					transform.position = new Vector3(transform.position.x,Mathf.Lerp(0.7f,8f,speed * Time.deltaTime),transform.position.z);
					
					//shake camera
					Camera.main.GetComponent<Shake>().shake = speed;
					Camera.main.GetComponent<Shake>().shakeAmount = 0.005f;
					
					//play looping elevator sound if it isn't
					if(GetComponent<AudioSource>().isPlaying == false){
						GetComponent<AudioSource>().Play ();
					}
					
				}

			}

		}
	}

	/// <summary>
	/// Called when the player uses the exit. On levels 1 to 3 the wheel must be collected first. On
	/// 4 to 7 and 100 only an unlocked wheel is needed. The early return skips the hint messages
	/// once the ride has started.
	/// </summary>
	public void Exit(){

		//if the wheel is unlocked, turn on the elevator
		if((Inventory.artifact == 1 && (PlayerPrefs.GetInt("Level") == 1 || PlayerPrefs.GetInt("Level") == 2 || PlayerPrefs.GetInt("Level") == 3)) || PlayerPrefs.GetInt("Level") == 4 || PlayerPrefs.GetInt("Level") == 5 || PlayerPrefs.GetInt("Level") == 6 || PlayerPrefs.GetInt("Level") == 7 || PlayerPrefs.GetInt("Level") == 100){
			if(transform.FindChild("Elevator Wheel Group").gameObject.GetComponentInChildren<ElevatorSwitch>().unlocked == true){

				StartCoroutine(elevatorExitDown());
				return;
			}
		}

		if(Inventory.artifact == 1 && elevatorExit == true){
			transform.FindChild("Elevator Wheel Group").FindChild("Elevator Wheel").GetComponent<ElevatorSwitch>().ConnectWheel();
		}
		// Hints are throttled by showTextTimer. The message chosen depends on whether the wheel is
		// held and whether the exit bar is open.
		if(showTextTimer <= 0 && showText == true){
			showTextTimer = 10;
			if(Inventory.artifact == 0 && PlayerPrefs.GetInt("Level") != 100 && GameObject.Find("Exit Bar Blocker").transform.GetComponent<ExitBarBlocker>().exitOpen == true){
			
				GameObject.Find("Game Manager").GetComponent<TextDisplay>().foundNotes.Add("THE TURNING WHEEL IS MISSING");
				GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("I need to look around more");
			}else if(GameObject.Find("Exit Bar Blocker").transform.GetComponent<ExitBarBlocker>().exitOpen == true){
			
				GameObject.Find("Game Manager").GetComponent<TextDisplay>().foundNotes.Add("TURN THE WHEEL TO EXIT");
			
			}else{
				
				GameObject.Find("Game Manager").GetComponent<TextDisplay>().foundNotes.Add("THE ELEVATOR HAS NO POWER");
				if(PlayerPrefs.GetInt("Level") == 9){
					GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("I have no way of escaping!");
				}else{
					GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("I need to find a switch to restore power");
				}
			}
		}
	}

	public void elevatorHotel(){
		StartCoroutine(elevatorHotelDown());
	}

	public void elevatorContinueDownTrigger(){
		StartCoroutine(elevatorContinueDown());
	}
	
	/// <summary>
	/// The canMove check ignores repeated Exit calls while the car is already moving.
	/// </summary>
	IEnumerator elevatorExitDown(){
		
		if(canMove == false){

			//wait a quick second so it feels more in-game
			yield return new WaitForSeconds(0f);

			//turn off player movement
			Camera.main.transform.GetComponentInParent<FPSWalkerEnhanced>().enabled = false;

			//shake camera
			Camera.main.GetComponent<Shake>().shake = 0.2f;

			//play dust
			Camera.main.transform.parent.FindChild("Dust").GetComponent<ParticleSystem>().Play();

			//play door close sound
			AudioSource.PlayClipAtPoint(doorClose,transform.position);


			//start sound of elevator
			canMove = true;

			//wait WAY longer than usual to let player roam but not TOO long
			yield return new WaitForSeconds(3f);
			
			//fade out
			CameraFade2.StartAlphaFade( Color.black, false, 10f, 0f, () => {
				
				//fade down the music
				MusicControl.volDown = true;
			} );
		}
	}


	/// <summary>
	/// Starts the arrival ride. FixedUpdate does the movement once canMove is true.
	/// </summary>
	IEnumerator elevatorDown(){
		
		//wait a quick second so it feels more in-game
		yield return new WaitForSeconds(0f);

		//shake camera
		Camera.main.GetComponent<Shake>().shake = 0.2f;
		
		//play dust
		Camera.main.transform.parent.FindChild("Dust").GetComponent<ParticleSystem>().Play();
		
		//start sound of elevator
		canMove = true;

	}

	IEnumerator showMaryElevator(){
		
		//wait for a sec
		yield return new WaitForSeconds(8f);
		
		//metal creak
		AudioSource.PlayClipAtPoint(metalStress,transform.position);
		
		//wait for a sec
		yield return new WaitForSeconds(10f);

		//bodybag 01
		foreach (Transform child in transform.parent.FindChild("BodyBag01")) {
			child.gameObject.SetActive(true);
		}

		
		//body swing
		foreach (Transform child in transform.parent.FindChild("BodyBag02")) {
			child.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Resumes the ride from the halfway stop. continueElevator switches the Lerp to the 4 to 0.2
	/// leg.
	/// </summary>
	IEnumerator elevatorContinueDown(){
		
		//wait for a sec
		yield return new WaitForSeconds(0.8f);
		
		
		yield return new WaitForSeconds(1f);
		
		//shake camera
		Camera.main.GetComponent<Shake>().shake = 0.2f;
		
		//play dust
		Camera.main.transform.parent.FindChild("Dust").GetComponent<ParticleSystem>().Play();
		
		//play door close sound
		AudioSource.PlayClipAtPoint(doorClose,transform.position);
		
		//elevator go brrrblbljlblbljgg
		canMove = true;
		
		//let the next scare begin
		continueElevator = true;
		
		//turn off random scare active
		randomScareInProgress = false;

		//set scare as shown
		PlayerPrefs.SetInt("ElevatorScare01",1);
	}
	
	IEnumerator suddenStopElevator(){
		
		//wait for a sec
		yield return new WaitForSeconds(8f);
		
		//metal screeching
		AudioSource.PlayClipAtPoint(metalStress,transform.position);
		
		//wait for a sec
		yield return new WaitForSeconds(10f);

		//shake camera
		Camera.main.GetComponent<Shake>().shake = 0.2f;

		//play dust
		Camera.main.transform.parent.FindChild("Dust").GetComponent<ParticleSystem>().Play();

		//play door close sound
		AudioSource.PlayClipAtPoint(doorClose,transform.position);

		//elevator go brrrblbljlblbljgg
		canMove = true;

		//let the next scare begin
		continueElevator = true;

		//turn off random scare active
		randomScareInProgress = false;

		//set scare as shown
		PlayerPrefs.SetInt("ElevatorScare02",1);
	}
	

	IEnumerator whisperElevator(){
		
		//play looping bg noise
		transform.parent.FindChild("Top").FindChild("Sides Tunnels").FindChild("Side05").GetComponent<AudioSource>().Play ();
		
		//wait for a sec
		yield return new WaitForSeconds(8f);
		
		//metal spam
		AudioSource.PlayClipAtPoint(metalStress,transform.position);
		
		//wait for a sec
		yield return new WaitForSeconds(5f);
		
		//shake camera
		Camera.main.GetComponent<Shake>().shake = 0.2f;
		
		//play dust
		Camera.main.transform.parent.FindChild("Dust").GetComponent<ParticleSystem>().Play();
		
		//play door close sound
		AudioSource.PlayClipAtPoint(doorClose,transform.position);
		
		//elevator go brrrblbljlblbljgg
		canMove = true;
		
		//let the next scare begin
		continueElevator = true;
		
		//turn off random scare active
		randomScareInProgress = false;

		//set scare as shown
		PlayerPrefs.SetInt("ElevatorScare03",1);
	}
	
	IEnumerator maryCrawlElevator(){
		
		//wait for a sec
		yield return new WaitForSeconds(8f);
		
		//metal screeching
		AudioSource.PlayClipAtPoint(metalStress,transform.position);
		
		//wait for a sec
		yield return new WaitForSeconds(10f);


		//activate her
		foreach (Transform child in transform.parent.FindChild("Top").FindChild("Sides Tunnels").FindChild("MaryCrawlScare").FindChild("MaryCrawl")) {
			child.gameObject.SetActive(true);
		}
		
		//play mary crawling
		transform.parent.FindChild("Top").FindChild("Sides Tunnels").FindChild("MaryCrawlScare").GetComponent<Animation>().Play();

		yield return new WaitForSeconds(5.8f);
		
		//shake camera
		Camera.main.GetComponent<Shake>().shake = 0.2f;

		//play dust
		Camera.main.transform.parent.FindChild("Dust").GetComponent<ParticleSystem>().Play();

		//play door close sound
		AudioSource.PlayClipAtPoint(doorClose,transform.position);

		//elevator go brrrblbljlblbljgg
		canMove = true;

		//let the next scare begin
		continueElevator = true;

		//turn off random scare active
		randomScareInProgress = false;

		//wait
		yield return new WaitForSeconds(5f);

		//deactivate mary crawl
		foreach (Transform child in transform.parent.FindChild("Top").FindChild("Sides Tunnels").FindChild("MaryCrawlScare").FindChild("MaryCrawl")) {
			child.gameObject.SetActive(false);
		}

		//set scare as shown
		PlayerPrefs.SetInt("ElevatorScare04",1);
	}
	
	/// <summary>
	/// The base trigger is disabled first so it cannot start the scare again while it is running.
	/// </summary>
	IEnumerator dropElevator(){
		
		//stops the trigger box from reactivating the scare while it is being done
		transform.FindChild("Elevator Base Trigger").GetComponent<Collider>().enabled = false;
		
		//wait for a sec
		yield return new WaitForSeconds(8f);
		
		//general ominous
		AudioSource.PlayClipAtPoint(elevatorTwang,transform.position);
		
		//wait for a sec
		yield return new WaitForSeconds(3.5f);
		
		//wires create metal sound of dropping
		AudioSource.PlayClipAtPoint(drop,transform.position);
		
		//speed up dropping
		elevatorSpeed = 25;
		
		//shake camera
		Camera.main.GetComponent<Shake>().shake = 0.2f;
		
		//play dust
		Camera.main.transform.parent.FindChild("Dust").GetComponent<ParticleSystem>().Play();
		
		//let the next scare begin
		canMove = true;
		
		//let the next scare begin
		continueElevator = true;

		//turn off random scare active
		randomScareInProgress = false;

		//wait for a bit of cam shake
		yield return new WaitForSeconds(1f);
		
		//turn the trigger back on
		transform.FindChild("Elevator Base Trigger").GetComponent<Collider>().enabled = true;
		
		//fire burst
		GetComponent<ParticleSystem>().Play();
		
		//shake camera
		Camera.main.GetComponent<Shake>().shakeAmount = 0.08f;
		Camera.main.GetComponent<Shake>().shake = 0.5f;
			
		//play crash sound
		AudioSource.PlayClipAtPoint(dropCrash,transform.position);
		
		//hurt the player
		Camera.main.transform.GetComponentInParent<Health>().Attack(50);
		
		//set up the blurry red for a quick second
		CameraFade2.StartAlphaFade( Color.red, true, 0.5f, 0f );
		
		//shock lights
		HeartRate.heartShock = true;
		
		//set scare as shown
		PlayerPrefs.SetInt("ElevatorScare05",1);

	}

	/// <summary>
	/// Starts the hotel ride. The player can move again and the base trigger is off. The fade takes
	/// 15 s and then activates the preloaded scene, so StartLoading must have run before this.
	/// </summary>
	IEnumerator elevatorHotelDown(){

		//wait quick second
		yield return new WaitForSeconds(3f);

		//shake camera
		Camera.main.GetComponent<Shake>().shake = 0.2f;

		//play dust
		Camera.main.transform.parent.FindChild("Dust").GetComponent<ParticleSystem>().Play();

		//play door close sound
		AudioSource.PlayClipAtPoint(doorClose,transform.position);

		//turnoff bridg etrigger
		GameObject.Find("Elevator Base Trigger").transform.GetComponent<Collider>().enabled = false;
		
		//allow player to move again
		Camera.main.transform.GetComponentInParent<FPSWalkerEnhanced>().enabled = true;

		//turn elevator on
		canMove = true;

		//wait 5s after elevator shake; then fade to black
		yield return new WaitForSeconds(5f);

		//fade out
		CameraFade2.StartAlphaFade( Color.black, false, 15f, 0f, () => {
			//go to the bridge
			ActivateScene();
		} );

		//wait 3s more; then fade down the music
		yield return new WaitForSeconds(3f);

		//fade down the music
		MusicControl.volDown = true;
	}

}
