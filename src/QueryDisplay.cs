/*
 * Shows the strings queued in foundNotes one at a time in the "Query Display" UI Text. When the
 * timer runs out, the next entry is shown and removed, and the ShowHideText coroutine fades it in,
 * then switches to fading out after textWait seconds. The text is cleared once the queue is empty
 * and the timer has expired.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class QueryDisplay : MonoBehaviour {

	protected float timer;
	protected float fadeTimer;
	protected int i;
	protected bool fadeIn;
	protected bool fadeOut;
	
	public List<string> foundNotes = new List<string>();
	public bool showText;
	public float showTextTimer;
	public float textWait = 2f;
	protected GameObject textDisplay;
	
	void Start () {
		textDisplay = GameObject.Find ("Query Display");
	}
	
	void Update () {
	
		// Counts down and then sets showText; nothing in this class resets either value.
		if (showTextTimer >= 0f) {
			showTextTimer -= 1f * Time.deltaTime;
		} else {
			showText = true;
		}
		
		timer -= 1f * Time.deltaTime;
		
		if (fadeTimer > 0f) {
			// From 1 at 0.5 per second, a fade takes 2 seconds.
			fadeTimer -= 0.5f * Time.deltaTime;
		}
		
		if (foundNotes.Count > 0) {
			if (timer < 0f) {
				// With textWait 2, a new entry shows every 4 seconds, leaving 2 seconds for the
				// fade-out.
				timer = 2f + textWait;
				StartCoroutine(ShowHideText());
				textDisplay.GetComponent<Text>().text = foundNotes[i];
				// i is only ever set to 0 here, so entries leave in the order they were added.
				foundNotes.RemoveAt(i);
			}
		} else {
			i = 0;
		}
		
		if (foundNotes.Count <= 0 && timer < 0f){
			textDisplay.GetComponent<Text>().text = string.Empty;
		}
		
		if (fadeIn) {
			// Alpha is 1 - fadeTimer, rising from 0 to 1 as fadeTimer falls.
			textDisplay.GetComponent<Text>().material.color = new Color(1f, 1f, 1f, Mathf.Lerp(1f, 0f, fadeTimer));
		}
		
		if (fadeOut) {
			// Alpha equals fadeTimer, falling from 1 to 0.
			textDisplay.GetComponent<Text>().material.color = new Color(1f, 1f, 1f, Mathf.Lerp(0f, 1f, fadeTimer));
		}
	}
	
	public AudioClip[] noteSounds;
	
	IEnumerator ShowHideText() {
		fadeIn = true;
		fadeOut = false;
		fadeTimer = 1f;
		// The note sound is skipped while the Interactions component above the camera reports
		// onTrain.
		if (!Camera.main.transform.GetComponentInParent<Interactions>().onTrain) {
			AudioSource.PlayClipAtPoint(noteSounds[Random.Range(0, noteSounds.Length)], transform.position);
		}
		yield return new WaitForSeconds(textWait);
		fadeIn = false;
		fadeOut = true;
		fadeTimer = 1f;
	}
}
