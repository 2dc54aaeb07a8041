/*
 * Escape toggles a save-and-exit menu, except during a random scare or in the "Continue" and
 * "Limbo" scenes; a scare in progress forces the menu closed. Each OnGUI call either frees the
 * cursor and disables mouse look for the open menu, or locks the cursor and re-enables mouse look.
 * "Yes" plays a sound, lowers the music and starts a 5-second fade to black, with a callback that
 * resets Inventory and loads scene 0.
 */
using UnityEngine;

public class QuitGame : MonoBehaviour {

	public GUIStyle titleStyle;
	public GUIStyle subtitleStyle;
	public AudioClip selectSound;
	protected bool clicked;
	public bool exitMenu;
	
	void Update () {
		if (Input.GetKeyUp("escape") && !RandomScare.randomScareInProgress && Application.loadedLevelName != "Continue" && Application.loadedLevelName != "Limbo") {
			exitMenu = !exitMenu;
		}
		if (RandomScare.randomScareInProgress) {
			exitMenu = false;
		}
	}
	
	void OnGUI () {
		if (exitMenu) {
			Cursor.lockState = CursorLockMode.None;
			Cursor.visible = true;
			Camera.main.GetComponent<SmoothMouseLook>().enabled = false;
			// The result is ignored, so this button serves only as the title label.
			GUI.Button(new Rect(Screen.width/2, Screen.height/2 - 50, Screen.width/2, 75), "Save Game & Exit?", titleStyle);
			// Buttons start at Screen.width/2 and are that wide, so on a 1920-pixel screen they
			// span x 960 to 1920.
			if (GUI.Button(new Rect(Screen.width/2, Screen.height/2 + 25, Screen.width/2, 50), "Yes", subtitleStyle)) {
				clicked = true;
				AudioSource.PlayClipAtPoint(selectSound, Camera.main.transform.position);
				MusicControl.volDown = true;
				CameraFade.StartAlphaFade(Color.black, false, 5f, 0f, delegate(){
					Inventory.Reset();
					Application.LoadLevel(0);
				});
			}
			if (GUI.Button(new Rect(Screen.width/2, Screen.height/2 + 75, Screen.width/2, 50), "No", subtitleStyle)) {
				exitMenu = false;
			}
		} else {
			// The blur effect is turned off only in these four scenes while the menu is closed.
			if (Application.loadedLevelName == "Main" || Application.loadedLevelName == "End" || Application.loadedLevelName == "Continue" || Application.loadedLevelName == "Limbo") {
				Camera.main.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>().enabled = false;
			}
			Cursor.lockState = CursorLockMode.Locked;
			Cursor.visible = false;
			Camera.main.GetComponent<SmoothMouseLook>().enabled = true;
		}
	}
}
