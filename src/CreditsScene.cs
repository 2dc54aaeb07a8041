/*
 * Shows an end screen of total play time and newspaper progress read from PlayerPrefs. On any exit
 * input, it lowers the music and fades to a red colour before loading scene index 8. Update only
 * sets the exitGame latch, while OnGUI draws the same stats in both states and starts the exit
 * fade once, guarded by exitGameOnce.
 */
using UnityEngine;

public class CreditsScene : MonoBehaviour
{
    public GUIStyle titleStyle;
    public GUIStyle titleWhiteStyle;
    public GUIStyle subtitleStyle;
    public GUIStyle subtitleRedBoldStyle;
    public GUIStyle subtitleRedStyle;
    public GUIStyle footerStyle;
    public AudioClip selectSound;

    protected bool exitGame;
    protected bool exitGameOnce;
    protected int newspaperTotal;
    protected int filmTotal;
    public Color redColour;

    void Start()
    {
        // Sums the seven per-level newspaper keys. This sum feeds both the found count and the
        // percentage shown below.
        newspaperTotal = PlayerPrefs.GetInt("Level1Newspaper") + PlayerPrefs.GetInt("Level2Newspaper") + PlayerPrefs.GetInt("Level3Newspaper") + PlayerPrefs.GetInt("Level4Newspaper") + PlayerPrefs.GetInt("Level5Newspaper") + PlayerPrefs.GetInt("Level6Newspaper") + PlayerPrefs.GetInt("Level7Newspaper");
        filmTotal = PlayerPrefs.GetInt("Level4Film") + PlayerPrefs.GetInt("Level5Film");
        CameraFade.StartAlphaFade(Color.black, true, 5f, 0.0f);
    }

    void Update()
    {
        // Escape and Fire1 count on release, but the left mouse button counts while held. Any of
        // them sets the latch, which is never cleared.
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
            // The cursor settings are re-applied on every GUI pass, so the cursor stays unlocked
            // and visible while this screen is shown.
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;

            if (PlayerPrefs.GetInt("Newspaper Set Complete") == 1234567 && PlayerPrefs.GetInt("Level4Film") == 1 && PlayerPrefs.GetInt("Level5Film") == 1)
            {
                GUI.Box(new Rect(0, (Screen.height / 2) - 175, Screen.width, 75), "To Be Continued", titleStyle);
            }
            else
            {
                GUI.Box(new Rect(0, (Screen.height / 2) - 175, Screen.width, 75), "To Be Continued", titleStyle);
            }

            GUI.Box(new Rect(0, (Screen.height / 2) - 100, Screen.width, 50), "Total Time Played", subtitleRedBoldStyle);
            // Splits the saved seconds into parts. For example, totalTime 3725 floors 3725/3600 to
            // 1 hour, then 125/60 to 2 mins, and 125 % 60 leaves 5 secs.
            GUI.Box(new Rect(0, (Screen.height / 2) - 50, Screen.width, 50), (Mathf.FloorToInt(PlayerPrefs.GetFloat("totalTime") / 3600)) + " hours " + (Mathf.FloorToInt(PlayerPrefs.GetFloat("totalTime") % 3600 / 60)) + " mins " + (Mathf.FloorToInt(PlayerPrefs.GetFloat("totalTime") % 3600 % 60)) + " secs", subtitleRedStyle);

            GUI.Box(new Rect(0, (Screen.height / 2) - 40, Screen.width, 50), "Unique Newspapers Found", subtitleRedBoldStyle);
            GUI.Box(new Rect(0, (Screen.height / 2) + 10, Screen.width, 50), newspaperTotal.ToString("n0") + " Found", subtitleRedStyle);
            // Each newspaper adds 14.285714 percent. A sum of 7 gives 99.999998, which the n0
            // format rounds to 100, and a sum of 3 gives 42.857, shown as 43.
            GUI.Box(new Rect(0, (Screen.height / 2) + 20, Screen.width, 75), "Total Completed : " + (14.285714f * newspaperTotal).ToString("n0") + "%", titleStyle);
        }

        if (exitGame)
        {
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;

            if (PlayerPrefs.GetInt("Newspaper Set Complete") == 1234567 && PlayerPrefs.GetInt("Level4Film") == 1 && PlayerPrefs.GetInt("Level5Film") == 1)
            {
                GUI.Box(new Rect(0, (Screen.height / 2) - 175, Screen.width, 75), "To Be Continued", titleStyle);
            }
            else
            {
                GUI.Box(new Rect(0, (Screen.height / 2) - 175, Screen.width, 75), "To Be Continued", titleStyle);
            }

            GUI.Box(new Rect(0, (Screen.height / 2) - 100, Screen.width, 50), "Total Time Played", subtitleRedBoldStyle);
            GUI.Box(new Rect(0, (Screen.height / 2) - 50, Screen.width, 50), (Mathf.FloorToInt(PlayerPrefs.GetFloat("totalTime") / 3600)) + " hours " + (Mathf.FloorToInt(PlayerPrefs.GetFloat("totalTime") % 3600 / 60)) + " mins " + (Mathf.FloorToInt(PlayerPrefs.GetFloat("totalTime") % 3600 % 60)) + " secs", subtitleRedStyle);

            GUI.Box(new Rect(0, (Screen.height / 2) - 40, Screen.width, 50), "Unique Newspapers Found", subtitleRedBoldStyle);
            GUI.Box(new Rect(0, (Screen.height / 2) + 10, Screen.width, 50), newspaperTotal.ToString("n0") + " Found", subtitleRedStyle);
            GUI.Box(new Rect(0, (Screen.height / 2) + 20, Screen.width, 75), "Total Completed : " + (14.285714f * newspaperTotal).ToString("n0") + "%", titleStyle);

            // OnGUI can run several times per frame. Without this flag, the fade and its scene
            // load would be started again on every pass.
            if (!exitGameOnce)
            {
                MusicControl.volDown = true;

                // The callback runs when the fade to redColour finishes and loads build index 8.
                CameraFade.StartAlphaFade(redColour, false, 5f, 0f, () => { Application.LoadLevel(8); });
                exitGameOnce = true;
            }
        }
    }
}
