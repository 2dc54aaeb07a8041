/*
 * Shows queued lines in the middle of the screen one at a time, each for 8 seconds, then disables
 * itself once the queue is empty. Update pops entries and times them, ShowHideText sets the fade
 * direction, and OnGUI draws the current line.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class IntroText : MonoBehaviour
{
	
	public GUIStyle introStyle;
	
	public List<string> foundNotes;
	protected float timer = 0, fadeTimer = 0;
	protected int i;
	protected GameObject textDisplay;
	protected bool fadeIn, fadeOut;
	public bool showText;
	public float showTextTimer = 0;
	
	
	public string introTextString;
	
	void Start () 
	{
		textDisplay = GameObject.Find("Intro");
	}

	void Update ()
	{
	
	 	// showText turns true once showTextTimer drops below zero; nothing here sets it back to
	 	// false.
	 	if(showTextTimer >= 0) showTextTimer -= 1 * Time.deltaTime;
	    else showText = true;
		
		if(timer >= 0) 
		{
			timer -= 1 * Time.deltaTime;
		}
		
		if(fadeTimer > 0) 
		{
			fadeTimer -= 0.5f * Time.deltaTime;
		}
	
		if(foundNotes.Count > 0) 
		{
			if(timer < 0)
			{
				StartCoroutine(ShowHideText());
				introTextString = foundNotes[i];
				foundNotes.RemoveAt(i);
				timer = 8;
			}
		}
		
		else
		{
			i = 0;
		}
		
		if(foundNotes.Count == 0 && timer < 0)
		{
			introTextString = string.Empty;
			this.enabled = false;
		}
	
	
		// fadeTimer falls from 1 at 0.5 per second, so alpha goes from 0 to 1 over 2 seconds on
		// fade-in, and from 1 to 0 on the fade-out that starts 6 seconds in.
		if(fadeIn) introStyle.normal.textColor = new Color(0.3921568f, 0, 0, Mathf.Lerp(1, 0, fadeTimer));
		if(fadeOut) introStyle.normal.textColor = new Color(0.3921568f, 0, 0, Mathf.Lerp(0, 1, fadeTimer));
	}
	
	void Awake()
	{
		GenNotes();
	}
	
	void GenNotes()
	{
		if(Application.loadedLevelName == "Dungeon" && PlayerPrefs.GetInt("Level") == 100)
		{
			foundNotes.Add("Pavor Nocturnus\n(pa-vor noc-tur-nus)\nNight-terrors");
			foundNotes.Add("A disorder of sleep characterized by a dream of terrifying dimensions far worse than a typical nightmare");
		}
	}
	
	IEnumerator ShowHideText()
	{
		fadeIn = true;
		fadeOut = false;
		fadeTimer = 1;
		yield return new WaitForSeconds(6);
		fadeIn = false;
		fadeOut = true;
		fadeTimer = 1;
		
	}
	
	void OnGUI()
	{	
		// A low depth draws this text above other OnGUI output; the button serves as a label and
		// its click result is ignored.
		GUI.depth = -1100;
		GUI.Button(new Rect(0, Screen.height / 2 - 50, Screen.width, 150), introTextString, introStyle);
	}
	
}
