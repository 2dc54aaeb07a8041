/*
 * Holds pickup counts in static fields shared by every scene and script. On level 9 it plays a
 * sound at each multiple of five skulls. On levels 1 to 7 it shows an elevator-wheel prompt while
 * the artifact count is exactly 1 and no map, note, newspaper, menu or scare overlay is open.
 */
using UnityEngine;

public class Inventory : MonoBehaviour
{
	public static int candles = 0;
	public static int notes = 0;
	public static int artifact = 0;
	public static int newspaper = 0;
	public static int skulls = 0;
	
	public GUIStyle artifactStyle;
	
	public AudioClip hellmodeLevelUp;
	
	protected bool levelUp;
	
	/// <summary>
	/// Clears four of the counters; skulls keeps its value.
	/// </summary>
	public static void Reset ()
	{
		candles = 0;
		notes = 0;
		artifact = 0;
		newspaper = 0;
	}
	
	void Update()
	{
		// Needs a Health component on the main camera or one of its parents.
		if(PlayerPrefs.GetInt("Level") == 9 && Application.loadedLevelName == "Dungeon" && !Camera.main.transform.GetComponentInParent<Health>().dead)
		{
			// levelUp latches so the clip plays once per multiple. Going from 4 to 5 plays it,
			// staying at 5 does not, 6 re-arms it and 10 plays it again. A gold skull adding 3 can
			// jump past a multiple, as from 4 to 7, and then no sound plays.
			if(skulls >= 5 && skulls % 5 == 0 && !levelUp) 
			{
				levelUp = true;
				AudioSource.PlayClipAtPoint(hellmodeLevelUp, transform.position);
			}
			
			else if(skulls % 5 != 0 && levelUp) 
			{
				levelUp = false;
			}
		}
	}
	
	void OnGUI()
	{
		if(Application.loadedLevelName == "Dungeon" && !RandomScare.randomScareInProgress && !GameObject.Find("Game Manager").GetComponent<QuitGame>().exitMenu && !MapCam.theMap && !NewspaperCam.theNewspaper && !NoteCam.theNote && artifact == 1)
		{
			if(PlayerPrefs.GetInt("Level") == 1) GUI.Button(new Rect((Screen.width /2) - 50, Screen.height - 100, 100, 100), "ELEVATOR WHEEL FOUND\nFIND THE EXIT", artifactStyle);
			if(PlayerPrefs.GetInt("Level") == 2) GUI.Button(new Rect((Screen.width /2) - 50, Screen.height - 100, 100, 100), "ELEVATOR WHEEL FOUND\nFIND THE EXIT", artifactStyle);
			if(PlayerPrefs.GetInt("Level") == 3) GUI.Button(new Rect((Screen.width /2) - 50, Screen.height - 100, 100, 100), "ELEVATOR WHEEL FOUND\nFIND THE EXIT", artifactStyle);
			if(PlayerPrefs.GetInt("Level") == 4) GUI.Button(new Rect((Screen.width /2) - 50, Screen.height - 100, 100, 100), "ELEVATOR WHEEL FOUND\nFIND THE EXIT", artifactStyle);
			if(PlayerPrefs.GetInt("Level") == 5) GUI.Button(new Rect((Screen.width /2) - 50, Screen.height - 100, 100, 100), "ELEVATOR WHEEL FOUND\nFIND THE EXIT", artifactStyle);
			if(PlayerPrefs.GetInt("Level") == 6) GUI.Button(new Rect((Screen.width /2) - 50, Screen.height - 100, 100, 100), "ELEVATOR WHEEL FOUND\nFIND THE EXIT", artifactStyle);
			if(PlayerPrefs.GetInt("Level") == 7) GUI.Button(new Rect((Screen.width /2) - 50, Screen.height - 100, 100, 100), "ELEVATOR WHEEL FOUND\nFIND THE EXIT", artifactStyle);
		}
	}
}
