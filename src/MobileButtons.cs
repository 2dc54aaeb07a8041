/*
 * Shows or hides the on-screen touch buttons in the Dungeon scene by setting their scale to zero
 * or one, using the static open flags of the newspaper, note and map cameras, checked again every
 * physics step.
 */
using UnityEngine;

public class MobileButtons : MonoBehaviour 
{

    /// <summary>
    /// Outside the Dungeon scene the whole button object is switched off, so FixedUpdate never runs
    /// there.
    /// </summary>
    void Awake()
    {
        if(Application.loadedLevelName != "Dungeon")
        {
            gameObject.SetActive(false);
        }
    }

    void FixedUpdate()
    {
        // While a newspaper or note is open, only the close button stays visible; the second test
        // is the exact negation of this one, so one branch runs per step.
        if(NewspaperCam.theNewspaper || NoteCam.theNote)
        {
            GameObject.Find("MapButton").transform.localScale = new Vector3(0,0,0);
            GameObject.Find("CandleButton").transform.localScale = new Vector3(0,0,0);
            GameObject.Find("JumpButton").transform.localScale = new Vector3(0,0,0);
            GameObject.Find("AutoRunButton").transform.localScale = new Vector3(0,0,0);
            GameObject.Find("CloseButton").transform.localScale = new Vector3(1,1,1);
        }
        if(!NewspaperCam.theNewspaper && !NoteCam.theNote)
        {
            GameObject.Find("MapButton").transform.localScale = new Vector3(1,1,1);
            GameObject.Find("CandleButton").transform.localScale = new Vector3(1,1,1);

            if(!MapCam.theMap)
            {
                GameObject.Find("JumpButton").transform.localScale = new Vector3(1,1,1);
                GameObject.Find("AutoRunButton").transform.localScale = new Vector3(1,1,1);
            }
            else
            {
                GameObject.Find("JumpButton").transform.localScale = new Vector3(0,0,0);
                GameObject.Find("AutoRunButton").transform.localScale = new Vector3(0,0,0);
            }

            GameObject.Find("CloseButton").transform.localScale = new Vector3(0,0,0);
        }
    }

}
