/*
 * Tints the Light on this object in Start according to the saved "Level" value, using one
 * inspector-set colour per level.
 */
using UnityEngine;

public class LightChange : MonoBehaviour 
{
	public Color32 level100;

	public Color32 level1;

	public Color32 level2;

	public Color32 level3;

	public Color32 level4;

	public Color32 level5;

	public Color32 level6;

	public Color32 level7;

	public Color32 level9;

	/// <summary>
	/// At most one check can match because each compares against a different value, with level100
	/// paired to 100 and level9 to 9. For any other value, including 0 when no Level key is saved,
	/// the Light keeps its scene colour.
	/// </summary>
	void Start () 
	{
		//changes the colors of the lights to correspond to the levels (how creepy doesn't it look, hehe)

		if (PlayerPrefs.GetInt ("Level") == 100) {
			transform.GetComponent<Light> ().color = level100;
		}
		
		if (PlayerPrefs.GetInt ("Level") == 1) {
			transform.GetComponent<Light> ().color = level1;
		}

		if (PlayerPrefs.GetInt ("Level") == 2) {
			transform.GetComponent<Light> ().color = level2;
		}

		if (PlayerPrefs.GetInt ("Level") == 3) {
			transform.GetComponent<Light> ().color = level3;
		}

		if (PlayerPrefs.GetInt ("Level") == 4) {
			transform.GetComponent<Light> ().color = level4;
		}

		if (PlayerPrefs.GetInt ("Level") == 5) {
			transform.GetComponent<Light> ().color = level5;
		}

		if (PlayerPrefs.GetInt ("Level") == 6) {
			transform.GetComponent<Light> ().color = level6;
		}

		if (PlayerPrefs.GetInt ("Level") == 7) {
			transform.GetComponent<Light> ().color = level7;
		}

		if (PlayerPrefs.GetInt ("Level") == 9) {
			transform.GetComponent<Light> ().color = level9;
		}
	}
}
