using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Goal lines, shown one at a time on the "Text Display" UI text, each for 2 + textWait seconds,
/// in the order they were added; the text clears once the queue is empty.
/// </summary>
public class TextDisplay : MonoBehaviour {

	protected float timer;
	protected GameObject textDisplay;

	public List<string> foundNotes = new List<string>();
	public float textWait = 2f;

	void Start () {
		textDisplay = GameObject.Find ("Text Display");
	}

	void Update () {
		timer -= 1f * Time.deltaTime;

		if (timer < 0f) {
			if (foundNotes.Count > 0) {
				timer = 2f + textWait;
				textDisplay.GetComponent<Text>().text = foundNotes[0];
				foundNotes.RemoveAt(0);
			} else {
				textDisplay.GetComponent<Text>().text = string.Empty;
			}
		}
	}

	// Queues a line for a note just picked up
	public void GenerateNote () {
		foundNotes.Add("NOTE " + Inventory.notes + " FOUND");
	}
}
