using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class MapCam : MonoBehaviour 
{
	/// <summary>
	/// Static and shared by every instance. NewspaperCam and NoteCam keep the same kind of flag,
	/// and each blocks the others.
	/// </summary>
	public static bool theMap;

	public GUIStyle mapOff;

	public GUIStyle mapOn;

	public AudioClip mapSound;

	protected bool showWarningOnce;

	protected GameObject theMapObject;

	void Awake ()
	{
		//disables camera at start (so as not to render it unnecessarily)

		transform.GetComponent <Camera> ().enabled = false;
	}

	void Start ()
	{
		theMapObject = GameObject.Find ("Map Edge");

		theMapObject.GetComponent <Renderer> ().enabled = false;
	}

	void Update () 
	{
		//disables the map if the player enters the elevator

		if (Camera.main.transform.GetComponentInParent <Health> ().dead == false) 
		{
			// Forcing the map shut here runs before the toggle check below in the same frame, so
			// the map cannot stay open while the player is on the elevator.
			if (Camera.main.transform.GetComponentInParent <Interactions> ().onElevator == true) 
			{
				theMap = false;
			}
		}

		//shows or hides the map according to its current state

		if (CrossPlatformInputManager.GetButtonUp ("Map") == true) 
		{
			if (Camera.main.transform.GetComponentInParent <Health> ().dead == false) 
			{
				if (Camera.main.transform.GetComponentInParent <Interactions> ().onElevator == false) 
				{
					if (NewspaperCam.theNewspaper == false) 
					{
						if (NoteCam.theNote == false) 
						{
							if (RandomScare.randomScareInProgress == false) 
							{
								// The toggle is ignored while a newspaper, a note or a random
								// scare is showing.
								theMap = !theMap;
							}
						}
					}
				}
			}
		}
		
		if (CrossPlatformInputManager.GetButtonUp ("Map") == true) 
		{
			if (Camera.main.transform.GetComponentInParent <Health> ().dead == false) 
			{
				if (Camera.main.transform.GetComponentInParent <Interactions> ().onElevator == true) 
				{
					// The elevator warning is added to foundNotes only once per instance, however
					// often the button is pressed.
					if (showWarningOnce == false) 
					{
						GameObject.Find ("Game Manager").GetComponent <QueryDisplay> ().foundNotes.Add ("Wait until you get off the elevator...");

						showWarningOnce = true;
					}
				}
			}
		}
	}
	
	void MapUp ()
	{
		// Nothing in this class calls MapUp, MapDown or MapBob.
		theMapObject.GetComponent <Renderer> ().enabled = true;

		AudioSource.PlayClipAtPoint (mapSound, transform.position);
	
		GameStats.TotalMap ();
	}

	void MapDown ()
	{
		transform.GetComponent <Camera> ().enabled = false;

		theMapObject.GetComponent <Renderer> ().enabled = false;
	}

	void MapBob ()
	{
		//animates the map (is it more fun when it's animated? LOL)

		transform.GetComponent <Animation> ().Play ("map-bob");
	}

	void OnGUI ()
	{
		// OnGUI can run several times per frame, so the button and the animation Play calls below
		// repeat on every call while the state holds.
		if (RandomScare.randomScareInProgress == false) 
		{
			//shows or hides the map according to its current state

			if (GameObject.Find ("Game Manager").GetComponent <QuitGame> ().exitMenu == false) 
			{
				if (NewspaperCam.theNewspaper == false) 
				{
					if (NoteCam.theNote == false) 
					{
						if (theMap == true) 
						{
							// The button's return value is ignored. Closing the map goes only
							// through the "Map" input.
							GUI.Button (new Rect (Screen.width - 100, 0, 100, 100), "Exit Map", mapOn);

							transform.GetComponent <Camera> ().enabled = true;

							transform.GetComponent <Animation> ().Play ("map-up");
						}
					}
				}
			}
		}

		//shows or hides the "Map" UI button according to the state of the map

		if (RandomScare.randomScareInProgress == false) 
		{
			if (GameObject.Find ("Game Manager").GetComponent <QuitGame> ().exitMenu == false) 
			{
				if (NewspaperCam.theNewspaper == false) 
				{
					if (NoteCam.theNote == false) 
					{
						// This block mirrors the one above. Exactly one of the two buttons shows
						// in the top-right 100x100 corner unless a scare, the exit menu, a
						// newspaper or a note hides both.
						if (theMap == false) 
						{
							GUI.Button (new Rect (Screen.width - 100, 0, 100, 100), "Map", mapOff);

							transform.GetComponent <Animation> ().Play ("map-down");
						}
					}
				}
			}
		}
	}
}
