using UnityEngine;
using System;

/// <summary>
/// Title screen state machine. The flags below choose which IMGUI screen OnGUI draws, and a stored
/// EndGameStats of 1 overrides them all to show the end-of-game journal.
/// </summary>
public class Title : MonoBehaviour {
	public GUIStyle titleStyle; // Text for tile
	public GUIStyle subtitleStyle; // Text for sub-title
	public GUIStyle subtitleRedBoldStyle; // Bold sub-title
	public GUIStyle subtitleRedStyle; // Red text sub-title
	public GUIStyle subtitleGreyStyle; // Grey text sub-title
	public GUIStyle subtitleGoldStyle; // Gold bold sub-title
	public GUIStyle subtitleGoldTimeStyle; // Gold bold sub-title
	public GUIStyle footerStyle; // Items found text
	public Vector2 scrollPosition = Vector2.zero; // Scrollbar position variable - used by journal
	public AudioClip selectSound; // Sound to play when an option is selected
	public AudioClip clickSound; // Sound to play when a button is clicked
	protected bool viewJournal = false; // Bool for showing journal
	protected bool resetJournal = false; // Bool confirm journal reset
	protected bool exitGame = false; // Bool for exiting game
	protected bool newGame = false; // Bool for loading new game
	protected bool clicked = false; // Bool for when game has been entered
	/// <summary>
	/// Static, so it survives scene loads. The intro is diverted to once per application run, not
	/// once per Title load.
	/// </summary>
	public static bool showIntroOnce = false; // Bool for showing intro once or not
	protected bool hellmodeLocked = false; // Bool for showing if Hellmode has been unlocked yet
	protected bool loading = false; // Bool for showing loading screen
	
	// Awake is called when the script instance is being loaded
	void Awake(){ 
		// Load intro video
		if(!showIntroOnce){
			// Set before loading so that coming back to this scene does not send the player to the
			// intro again.
			showIntroOnce = true; // Set it to true so it won't ever show again
			Application.LoadLevel(5); // Load intro scene
		}
	}
	
	// Use this for initialization
	void Start () {
		// Clean up memory
		GC.Collect();
		// Force cursor state
		Cursor.lockState = CursorLockMode.None;
		// Scenes played earlier may leave the cursor locked and hidden, so the menu forces it
		// usable here.
		Cursor.visible = true;
		// Fade display in from black
		CameraFade.StartAlphaFade(Color.black, true, 5, 0);
		// Set level to first level if player was lost in hellmode
		if(PlayerPrefs.GetInt("Level")==9){ PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt("TempLevel")); }
		// Enable vsync if memory is 1Gb or higher
		if(SystemInfo.systemMemorySize >= 1024){ QualitySettings.SetQualityLevel(1, false); }
		// Or not
		else{ QualitySettings.SetQualityLevel(0, false); }
	}
	
	// Update is called once per frame
	void Update () {
		// Escape button on keyboard can exit game and cancel out of sub menus
		if(Input.GetKeyUp("escape") && !clicked && PlayerPrefs.GetInt("EndGameStats")==0){
			// If there's a sub menu, return to title screen
			if(newGame || exitGame || viewJournal || resetJournal){  
				// Escape backs out of every open submenu at once; only with none open does it
				// raise the quit prompt.
				if(newGame){ newGame = false; }  
				if(exitGame){ exitGame = false; }  
				if(viewJournal){ viewJournal = false; }
				if(resetJournal){ resetJournal = false; }
			}
			// Otherwise it's time to go!
			else{ exitGame = true; }
		}
		
		// What to do once game starts...
		if(clicked){
			// Zoom in title camera
			GameObject.Find("Camera").GetComponent<Animation>().Play("title-zoom");
		}
	}
	
	// Load level once intro video is finished
	void LoadLevel(){ 
		// Set before LoadLevel so OnGUI shows the loading box while the scene switch is pending.
		loading = true;
		// Scene index 2 must stay the first playable scene in the build settings.
		Application.LoadLevel(2); // 2 is the first playable scene the player hits
	}
	
	/// <summary>
	/// OnGUI can run several times per frame, so every screen is gated by flags rather than drawn
	/// in sequence. The journal block also runs whenever EndGameStats is 1, because its &amp;&amp;
	/// terms bind before the ||.
	/// </summary>
	void OnGUI() {
		// Title and options screen
		if(!exitGame && !newGame && !viewJournal && !resetJournal && PlayerPrefs.GetInt("EndGameStats")==0 && !clicked){
						// Title box
						GUI.Box(new Rect(Screen.width/2, Screen.height/2-125, Screen.width/2, 75), "Dungeon Nightmares II", titleStyle);
						// New game button
						if(GUI.Button(new Rect(Screen.width-400, Screen.height/2-50, 400, 50), "New Game", subtitleStyle) && !clicked){ 
							// Show warning prompt if there's already a game in progress
							if(PlayerPrefs.GetInt("inProgress")==1){
								// A game already exists, so this only opens the confirmation
								// prompt and nothing is wiped yet.
								AudioSource.PlayClipAtPoint(clickSound, transform.position); // Play click sound
								newGame = true;
							}
							// Or else just start a new one
							else{
								// Set first so that later frames ignore the other buttons and
								// Escape, and the title camera starts zooming.
								clicked = true;
								AudioSource.PlayClipAtPoint(selectSound, transform.position); // Play click sound
								MusicControl.volDown = true; // Fade music down
								Cursor.visible = false; // Hide mouse cursor
								// DeleteAll wipes every PlayerPrefs key, including journal stats
								// and skull scores, so the two keys below must be written after
								// it.
								PlayerPrefs.DeleteAll(); // Clear the memory
								// inProgress of 1 is what enables the Continue button on the next
								// visit.
								PlayerPrefs.SetInt("inProgress", 1); // Save new memory
								PlayerPrefs.SetInt("Level", 1); // Save new memory
								// Fade display to black
								CameraFade.StartAlphaFade(Color.black, false, 5, 0, () => { } );
							}
						}
						// Continue game button - only shows if there is a game in progress. 
						// Clicking just hides the menu which is scoped to the Manager game object - which is our continueing point
						if(PlayerPrefs.GetInt("inProgress")==1){ 
								// The && !clicked test runs after GUI.Button, so the button still
								// draws but a second press in the same session is ignored.
								if(GUI.Button(new Rect(Screen.width-400, Screen.height/2, 400, 50), "Continue Game", subtitleStyle) && !clicked){ 
									clicked = true;
									AudioSource.PlayClipAtPoint(selectSound, transform.position); // Play click sound
									MusicControl.volDown = true; // Fade music down
									Cursor.visible = false; // Hide mouse cursor
									// Fade display to black
									CameraFade.StartAlphaFade(Color.black, false, 5, 0, () => {
										// Level is read only when the fade finishes, not at click
										// time.
										if(PlayerPrefs.GetInt("Level")==1){
											}
										// Load checkpoint level
										else if(PlayerPrefs.GetInt("Continue Level")==1){ Application.LoadLevel(6);
											}
										else{
											}
									} );
								}
						}
						// Continue button greyed out until player gets started
						else{ 
							// Drawn only for looks; its click does nothing.
							if(GUI.Button(new Rect(Screen.width-400, Screen.height/2, 400, 50), "Continue Game", subtitleGreyStyle)){} // Greyed out continue button
						}
						// Hell Mode button - only shows after hell mode unlocked
						if(GameObject.Find("Game Manager").GetComponent<GameControl>().hellmodeUnlocked && !hellmodeLocked){
							if(GUI.Button(new Rect(Screen.width-400, Screen.height/2+50, 400, 50), "Challenge Chamber", subtitleStyle) && !clicked){
								// Play click sound
								AudioSource.PlayClipAtPoint(selectSound, transform.position);
								// Blocks further clicks; the other start buttons check it too.
								clicked = true;
								// Set the current level back to 1 if player is just onto the title screen after first dying in challenge chamber
								if(PlayerPrefs.GetInt("Level")!=9){ 
									PlayerPrefs.SetInt("TempLevel", PlayerPrefs.GetInt("Level")); // Save player location
									// Level 9 marks the challenge mode run.
									PlayerPrefs.SetInt("Level", 9); 
								}
								// Unlike New Game, PlayerPrefs is kept here so the skull records
								// below survive.
								MusicControl.volDown = true; // Fade music down
								Cursor.visible = false; // Hide mouse cursor
								// Don't clear the memory since we need to save highest skull scores and reset here
								Inventory.skulls = 0;
								// Fade display to black
								CameraFade.StartAlphaFade(Color.black, false, 5, 0, () => { } );
							}
							// Highest score box
							if(GUI.Button(new Rect(Screen.width-400, Screen.height/2+75, 400, 50), "Highest: "+PlayerPrefs.GetInt("highestSkulls").ToString("n0")+" Skulls / Lifetime: "+PlayerPrefs.GetInt("totalSkulls").ToString("n0")+" Skulls", subtitleGoldStyle)){}
							// Personal journal button
							if(GUI.Button(new Rect(Screen.width-400, Screen.height/2+125, 400, 50), "Personal Journal", subtitleStyle) && !viewJournal){
								// Play click sound
								AudioSource.PlayClipAtPoint(clickSound, transform.position);
								// The Escape path in Update also clears this flag.
								viewJournal = true; 
							}
						}
						// Otherwise, reassign journal button position if user hasn't unlocked hidden dungeon
						else{
							// Personal journal button
							if(GUI.Button(new Rect(Screen.width-400, Screen.height/2+50, 400, 50), "Personal Journal", subtitleStyle) && !viewJournal){
								AudioSource.PlayClipAtPoint(clickSound, transform.position);
								// Same journal button, placed one row higher because the challenge
								// rows are absent.
								viewJournal = true; 
							}
						}
		}
		
		// Exit game menu
		if(exitGame && !newGame && !viewJournal && !resetJournal && PlayerPrefs.GetInt("EndGameStats")==0){
						// Prompt
						GUI.Box(new Rect(Screen.width/2, Screen.height/2-50, Screen.width/2, 75), "Quit Game?", titleStyle);
						// Bottons
						if(GUI.Button(new Rect(Screen.width-400, Screen.height/2+25, 400, 50), "Yes", subtitleStyle)){ 
							// Application.Quit has no effect in the editor, only in a built
							// player.
							Application.Quit();
						}
						// Declining only drops the prompt; the title screen draws again next pass.
						if(GUI.Button(new Rect(Screen.width-400, Screen.height/2+75, 400, 50), "No", subtitleStyle)){ 
							AudioSource.PlayClipAtPoint(clickSound, transform.position); // Play click sound
							exitGame = false; }
		}

		// New game promot
		if(!exitGame && newGame && !viewJournal && !resetJournal && PlayerPrefs.GetInt("EndGameStats")==0 && !clicked){
						// Prompt
						GUI.Box(new Rect(Screen.width/2, Screen.height/2-50, Screen.width/2, 75), "All Progress Will Be Lost!\nAre You Sure?", titleStyle);
						// Bottons
						if(GUI.Button(new Rect(Screen.width-400, Screen.height/2+25, 400, 50), "Yes", subtitleStyle) && !clicked){ 
								// This does the same as the direct New Game path and wipes all
								// saved prefs.
								clicked = true;
								AudioSource.PlayClipAtPoint(selectSound, transform.position); // Play click sound
								MusicControl.volDown = true; // Fade ou music
								Cursor.visible = false; // Hide mouse cursor
								PlayerPrefs.DeleteAll(); // Clear the memory
								PlayerPrefs.SetInt("inProgress", 1); // Save new memory
								PlayerPrefs.SetInt("Level", 1); // Save new memory
								// Fade display to black
								CameraFade.StartAlphaFade(Color.black, false, 5, 0, () => { } );
						}
						// The No button appears only while inProgress is 1. After DeleteAll above
						// it stays 1, so No is still drawn.
						if(PlayerPrefs.GetInt("inProgress")==1){ if(GUI.Button(new Rect(Screen.width-400, Screen.height/2+75, 400, 50), "No", subtitleStyle)){ 
							AudioSource.PlayClipAtPoint(clickSound, transform.position);
							newGame = false; }
						}
		}

		// Journal screen
		if(!exitGame && !newGame && viewJournal && !resetJournal || PlayerPrefs.GetInt("EndGameStats")==1){
						// Title box
						if(PlayerPrefs.GetInt("EndGameStats")==1){ GUI.Box(new Rect(Screen.width/2, 25, Screen.width/2, 75), "End Of Game Journal", titleStyle); }
						else{ GUI.Box(new Rect(Screen.width/2, 25, Screen.width/2, 75), "Personal Journal", titleStyle); }
						// Scroll
						scrollPosition = GUI.BeginScrollView (new Rect (0, 100, Screen.width, Screen.height-200), scrollPosition, new Rect(0, Screen.height/2-150, Screen.width-50, 920));
							// Stats
							GUI.Box(new Rect(Screen.width-400, Screen.height/2-150, 400, 50), "Total Time Played", subtitleRedBoldStyle);
							// Seconds are split into hours, minutes and seconds. For example, 3725
							// gives 1 hours 2 mins 5 secs.
							GUI.Box(new Rect(Screen.width-400, Screen.height/2-100, 400, 50), Mathf.FloorToInt(PlayerPrefs.GetFloat("totalTime")/3600)+" hours "+Mathf.FloorToInt(PlayerPrefs.GetFloat("totalTime")%3600/60)+" mins "+Mathf.FloorToInt((PlayerPrefs.GetFloat("totalTime")%3600)%60)+" secs", subtitleRedStyle);
							GUI.Box(new Rect(Screen.width-400, Screen.height/2-100, 400, 50), "Longest Time to Escape Dungeon", subtitleRedBoldStyle);
							// Zero is treated as no recorded run, and dashes are shown instead.
							if(PlayerPrefs.GetFloat("longestDungeonTime")!=0){ GUI.Box(new Rect(Screen.width-400, Screen.height/2-50, 400, 50), Mathf.FloorToInt(PlayerPrefs.GetFloat("longestDungeonTime")/3600)+" hours "+Mathf.FloorToInt(PlayerPrefs.GetFloat("longestDungeonTime")%3600/60)+" mins "+Mathf.FloorToInt((PlayerPrefs.GetFloat("longestDungeonTime")%3600)%60)+" secs", subtitleRedStyle); }
							else{ GUI.Box(new Rect(Screen.width-400, Screen.height/2-50, 400, 50), "-- hours -- mins -- secs", subtitleRedStyle); }
							GUI.Box(new Rect(Screen.width-400, Screen.height/2-50, 400, 50), "Quickest Time to Escape Dungeon", subtitleRedBoldStyle);
							// Infinity is the "no record yet" value for quickest times, since any
							// real time compares lower.
							if(PlayerPrefs.GetFloat("quickestDungeonTime", Mathf.Infinity)!=Mathf.Infinity){ GUI.Box(new Rect(Screen.width-400, Screen.height/2, 400, 50), Mathf.FloorToInt(PlayerPrefs.GetFloat("quickestDungeonTime")/3600)+" hours "+Mathf.FloorToInt(PlayerPrefs.GetFloat("quickestDungeonTime")%3600/60)+" mins "+Mathf.FloorToInt((PlayerPrefs.GetFloat("quickestDungeonTime")%3600)%60)+" secs", subtitleRedStyle); }
							else{ GUI.Box(new Rect(Screen.width-400, Screen.height/2, 400, 50), "-- hours -- mins -- secs", subtitleRedStyle); }
							GUI.Box(new Rect(Screen.width-400, Screen.height/2, 400, 50), "Deaths", subtitleRedBoldStyle);
							GUI.Box(new Rect(Screen.width-400, Screen.height/2+50, 400, 50), PlayerPrefs.GetInt("totalDeaths").ToString("n0")+" times", subtitleRedStyle);
							GUI.Box(new Rect(Screen.width-400, Screen.height/2+50, 400, 50), "Quickest Death in the Dungeon", subtitleRedBoldStyle);
							// Same Infinity rule as the quickest escape time.
							if(PlayerPrefs.GetFloat("quickestDeathTime", Mathf.Infinity)!=Mathf.Infinity){ GUI.Box(new Rect(Screen.width-400, Screen.height/2+100, 400, 50), Mathf.FloorToInt(PlayerPrefs.GetFloat("quickestDeathTime")/3600)+" hours "+Mathf.FloorToInt(PlayerPrefs.GetFloat("quickestDeathTime")%3600/60)+" mins "+Mathf.FloorToInt((PlayerPrefs.GetFloat("quickestDeathTime")%3600)%60)+" secs", subtitleRedStyle); }
							else{ GUI.Box(new Rect(Screen.width-400, Screen.height/2+100, 400, 50), "-- hours -- mins -- secs", subtitleRedStyle); }
							GUI.Box(new Rect(Screen.width-400, Screen.height/2+100, 400, 50), "Chests", subtitleRedBoldStyle);
							GUI.Box(new Rect(Screen.width-400, Screen.height/2+150, 400, 50), PlayerPrefs.GetInt("totalChests").ToString("n0")+" opened", subtitleRedStyle);
							GUI.Box(new Rect(Screen.width-400, Screen.height/2+150, 400, 50), "Doors", subtitleRedBoldStyle);
							GUI.Box(new Rect(Screen.width-400, Screen.height/2+200, 400, 50), PlayerPrefs.GetInt("totalDoors").ToString("n0")+" opened", subtitleRedStyle);
							GUI.Box(new Rect(Screen.width-400, Screen.height/2+200, 400, 50), "Secret Walls", subtitleRedBoldStyle);
							GUI.Box(new Rect(Screen.width-400, Screen.height/2+250, 400, 50), PlayerPrefs.GetInt("totalSecretWalls").ToString("n0")+" opened", subtitleRedStyle);
							GUI.Box(new Rect(Screen.width-400, Screen.height/2+250, 400, 50), "Notes", subtitleRedBoldStyle);
							GUI.Box(new Rect(Screen.width-400, Screen.height/2+300, 400, 50), PlayerPrefs.GetInt("totalNotes").ToString("n0")+" found", subtitleRedStyle);
							GUI.Box(new Rect(Screen.width-400, Screen.height/2+300, 400, 50), "Newspaper", subtitleRedBoldStyle);
							GUI.Box(new Rect(Screen.width-400, Screen.height/2+350, 400, 50), PlayerPrefs.GetInt("totalNewspaper").ToString("n0")+" found", subtitleRedStyle);
							GUI.Box(new Rect(Screen.width-400, Screen.height/2+350, 400, 50), "Candles Found", subtitleRedBoldStyle);
							GUI.Box(new Rect(Screen.width-400, Screen.height/2+400, 400, 50), PlayerPrefs.GetInt("totalCandlesFound").ToString("n0")+" found", subtitleRedStyle);
							GUI.Box(new Rect(Screen.width-400, Screen.height/2+400, 400, 50), "Candles Used", subtitleRedBoldStyle);
							GUI.Box(new Rect(Screen.width-400, Screen.height/2+450, 400, 50), PlayerPrefs.GetInt("totalCandlesUsed").ToString("n0")+" used", subtitleRedStyle);
							GUI.Box(new Rect(Screen.width-400, Screen.height/2+450, 400, 50), "Blow Candle", subtitleRedBoldStyle);
							GUI.Box(new Rect(Screen.width-400, Screen.height/2+500, 400, 50), PlayerPrefs.GetInt("totalBtoBlow").ToString("n0")+" times", subtitleRedStyle);
							GUI.Box(new Rect(Screen.width-400, Screen.height/2+500, 400, 50), "Sparked Light", subtitleRedBoldStyle);
							GUI.Box(new Rect(Screen.width-400, Screen.height/2+550, 400, 50), PlayerPrefs.GetInt("totalSparkLight").ToString("n0")+" times", subtitleRedStyle);
							GUI.Box(new Rect(Screen.width-400, Screen.height/2+550, 400, 50), "Total Time Spent Running", subtitleRedBoldStyle);
							// Zero means no sprinting recorded, so dashes are shown.
							if(PlayerPrefs.GetFloat("totalSprintTime")!=0){ GUI.Box(new Rect(Screen.width-400, Screen.height/2+600, 400, 50), Mathf.FloorToInt(PlayerPrefs.GetFloat("totalSprintTime")/3600)+" hours "+Mathf.FloorToInt(PlayerPrefs.GetFloat("totalSprintTime")%3600/60)+" mins "+Mathf.FloorToInt((PlayerPrefs.GetFloat("totalSprintTime")%3600)%60)+" secs", subtitleRedStyle); }
							else{ GUI.Box(new Rect(Screen.width-400, Screen.height/2+600, 400, 50), "-- hours -- mins -- secs", subtitleRedStyle); }
							GUI.Box(new Rect(Screen.width-400, Screen.height/2+600, 400, 50), "Out of Breath", subtitleRedBoldStyle);
							GUI.Box(new Rect(Screen.width-400, Screen.height/2+650, 400, 50), PlayerPrefs.GetInt("totalBreath").ToString("n0")+" times", subtitleRedStyle);
							GUI.Box(new Rect(Screen.width-400, Screen.height/2+650, 400, 50), "Jumped", subtitleRedBoldStyle);
							GUI.Box(new Rect(Screen.width-400, Screen.height/2+700, 400, 50), PlayerPrefs.GetInt("totalJump").ToString("n0")+" times", subtitleRedStyle);
							GUI.Box(new Rect(Screen.width-400, Screen.height/2+700, 400, 50), "Used Map", subtitleRedBoldStyle);
							GUI.Box(new Rect(Screen.width-400, Screen.height/2+750, 400, 50), PlayerPrefs.GetInt("totalMap").ToString("n0")+" times", subtitleRedStyle);
						GUI.EndScrollView();
						// Back button
						if(PlayerPrefs.GetInt("EndGameStats")==1){ 
							if(GUI.Button(new Rect(Screen.width-400, Screen.height-100, 400, 50), "Continue", subtitleStyle)){ 
								AudioSource.PlayClipAtPoint(clickSound, transform.position); // Play click sound
								// Clearing the key ends the forced journal screen and returns to
								// the title on the next pass.
								PlayerPrefs.SetInt("EndGameStats", 0);
								viewJournal = false;
							}
						}
						// Back button
						else if(GUI.Button(new Rect(Screen.width-400, Screen.height-100, 400, 50), "Back", subtitleStyle)){ 
							AudioSource.PlayClipAtPoint(clickSound, transform.position); // Play click sound
							viewJournal = false;
						}
		}

		// Reset journal prompt
		if(resetJournal && PlayerPrefs.GetInt("EndGameStats")==0){
						// Prompt
						GUI.Box(new Rect(Screen.width/2, Screen.height/2-50, Screen.width/2, 75), "Are You Sure You\nWant to Reset Journal?", titleStyle);
						// Buttons
						if(GUI.Button(new Rect(Screen.width-400, Screen.height/2+25, 400, 50), "Yes", subtitleStyle)){
							// Reset game stats
							GameStats.ResetStats();
							// Play click sound
							AudioSource.PlayClipAtPoint(clickSound, transform.position);
							// Reload journal
							Application.LoadLevel(0);
						}
						// Cancels only the reset prompt; no stats are touched.
						if(GUI.Button(new Rect(Screen.width-400, Screen.height/2+75, 400, 50), "No", subtitleStyle)){ 
							AudioSource.PlayClipAtPoint(clickSound, transform.position); // Play click sound
							resetJournal = false; }
		}
		
		// Loading menu
		if(loading){
			// A lower depth draws on top of the other GUI, so the loading box covers the menu.
			GUI.depth = -2000;
			GUI.Box(new Rect(Screen.width/2, Screen.height/2-50, Screen.width/2, 75), "LOADING PLEASE WAIT...", titleStyle);
		}
		
		// Always show indie label at bottom left
		if(!clicked){ GUI.Box(new Rect(0, Screen.height-60, Screen.width, 50), "v"+PlayerPrefs.GetFloat("Version").ToString("f2")+"\nCreated, Written & Designed by R Stone (@rstonegames)", footerStyle); }
	}
}
