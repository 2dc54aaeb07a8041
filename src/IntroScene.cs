/*
 * Plays a timed splash sequence: a warning text, then a logo, each faded in and out over black,
 * then loads scene index 0. The coroutine drives IntroScreen and OnGUI reads it on every GUI pass
 * to pick what to draw, so the two share that one field.
 */
using UnityEngine;
using System.Collections;

public class IntroScene : MonoBehaviour
{
	public GUIStyle titleStyle;
	public GUIStyle subtitleStyle;
	public GUIStyle footerStyle;
	public GUIStyle logoStyle;
	
	public AudioClip selectSound;
	
	protected bool exitGame = false;
	protected bool exitGameOnce = false;
	
	protected int IntroScreen = 1;
	
	void Awake()
	{
		// Mutes all audio before Start runs; nothing in this class sets the volume back.
		AudioListener.volume = 0;
	}

	void Start () 
	{
		StartCoroutine(IntroStart());
	}
	
	/// <summary>
	/// Four 3-second steps, about 12 seconds in all; each fade-out callback blanks the screen by
	/// setting IntroScreen to 0.
	/// </summary>
	IEnumerator IntroStart()
	{
		CameraFade.StartAlphaFade(Color.black, true, 3f, 0f);
		yield return new WaitForSeconds(3);
		
		CameraFade3.StartAlphaFade( Color.black, false, 3f, 0f, () => {
			IntroScreen = 0;
		} );
		yield return new WaitForSeconds(3);
		
		CameraFade2.StartAlphaFade(Color.black, true, 3f, 0f);
		IntroScreen = 2;
		yield return new WaitForSeconds(3);
		
		CameraFade3.StartAlphaFade( Color.black, false, 3f, 0f, () => {
			IntroScreen = 0;
		} );
		yield return new WaitForSeconds(3);
		
		Application.LoadLevel(0);
	}

	void OnGUI () 
	{
		if(!exitGame)
		{
			Cursor.lockState = CursorLockMode.None; 
			Cursor.visible = true;
			
			if(IntroScreen == 1)
			{
				GUI.Box(new Rect((Screen.width / 2), (Screen.height /2) - 50, Screen.width / 2, 75), "Warning", titleStyle);
				GUI.Box(new Rect(0, (Screen.height /2) + 25, Screen.width, 50), "This game contains flashing images, loud noises and scenes that some players may find disturbing", subtitleStyle);
			}
			
			if(IntroScreen == 2)
			{
				GUI.Box(new Rect((Screen.width / 2) - 150, (Screen.height /2) - 150, 300, 300), "", logoStyle);
			}
			
			if(IntroScreen == 0)
			{
			}
		}
	}
}
