/*
 * Shows a thank-you screen that fades in from red, waits for Escape, a held left mouse button or
 * Fire1, then fades to black and returns to the first scene. Update only raises the exitGame flag.
 * OnGUI draws the text on every GUI pass. On the first pass after the flag is set, OnGUI starts
 * the closing fade, and exitGameOnce guards it so it starts only once.
 */
using System;
using UnityEngine;

public class ThankYou : MonoBehaviour
{
    public GUIStyle titleStyle;
    public GUIStyle subtitleStyle;
    public GUIStyle subtitleGreyStyle;
    public GUIStyle footerStyle;
    public AudioClip selectSound;
    /// <summary>
    /// Set once any exit input arrives and never cleared for the life of this component.
    /// </summary>
    protected bool exitGame;
    /// <summary>
    /// Keeps the music fade and the fade-out from being restarted on every later GUI call.
    /// </summary>
    protected bool exitGameOnce;

    public Color redColour;

    static System.Action gc = null;

    void Start()
    {
        CameraFade.StartAlphaFade(redColour, true, 5, 0);
    }


    void Update()
    {
        if (Input.GetKeyUp("escape") || Input.GetMouseButton(0) || Input.GetButtonUp("Fire1"))
        {
            if (!exitGame)
            {
                exitGame = true;
            }
        }
    }

    void OnGUI()
    {     
        if (!exitGame)
        {
            // Reasserted every GUI pass so the cursor stays unlocked and visible on this screen.
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;

            GUI.Box(new Rect(0, Screen.height / 2 - 150, Screen.width, 75), "Thank You To All The Fans", titleStyle);
            GUI.Box(new Rect(0, Screen.height / 2 - 75, Screen.width, 50), "Dungeon Nightmares II would not have been possible without you", subtitleGreyStyle);
            GUI.Box(new Rect(0, Screen.height / 2 - 25, Screen.width, 50), "This game was made for all the fans out there", subtitleGreyStyle);
            GUI.Box(new Rect(0, Screen.height / 2 + 50, Screen.width, 50), "-Studio Example", subtitleStyle);
            GUI.Box(new Rect(0, Screen.height / 2 + 75, Screen.width, 50), "'Where the monkeys come to play'", subtitleStyle);
        }

        if (exitGame)
        {
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;

            // Same text as above, so the screen stays up while the fade-out runs.
            GUI.Box(new Rect(0, Screen.height / 2 - 150, Screen.width, 75), "Thank You To All The Fans", titleStyle);
            GUI.Box(new Rect(0, Screen.height / 2 - 75, Screen.width, 50), "Dungeon Nightmares II would not have been possible without you", subtitleGreyStyle);
            GUI.Box(new Rect(0, Screen.height / 2 - 25, Screen.width, 50), "This game was made for all the fans out there", subtitleGreyStyle);
            GUI.Box(new Rect(0, Screen.height / 2 + 50, Screen.width, 50), "-Studio Example", subtitleStyle);
            GUI.Box(new Rect(0, Screen.height / 2 + 75, Screen.width, 50), "'Where the monkeys come to play'", subtitleStyle);

            if (!exitGameOnce)
            {
                MusicControl.volDown = true;

                // The callback stores the end-of-game flags in PlayerPrefs and loads the scene at
                // build index 0.
                CameraFade.StartAlphaFade(Color.black, false, 5, 0, () =>
                {
                    PlayerPrefs.SetInt("EndGameStats", 1);
                    PlayerPrefs.SetInt("inProgress", 0);
                    Application.LoadLevel(0);
                });
                exitGameOnce = true;
            }
        }
    }
}
