/*
 * In the Dungeon scene for saved levels 1 to 7, puts the matching newspaper texture on this object
 * and on News Background; level 1 uses index 0 of NewspaperCam's texture array.
 */
using UnityEngine;

public class Newspaper : MonoBehaviour 
{
	protected
	void Start()
	{
		if(PlayerPrefs.GetInt("Level") != 0 && PlayerPrefs.GetInt("Level") < 8 && Application.loadedLevelName == "Dungeon")
		{
			GameObject.Find("News Background").GetComponent<Renderer>().material.mainTexture = GameObject.Find("News Camera").GetComponent<NewspaperCam>().newspaperTextures[PlayerPrefs.GetInt("Level") - 1];
			transform.GetComponent<Renderer>().material.mainTexture = GameObject.Find("News Camera").GetComponent<NewspaperCam>().newspaperTextures[PlayerPrefs.GetInt("Level") - 1];
		}	
	}
}
