/*
 * Picks one level generator object for the scene from the saved "Level" value and disables the
 * other eight before gameplay starts. Awake reads PlayerPrefs, points the chosen object's
 * RuntimeGeneratorBehaviour.levelGenerator at that same object, renames it "Generator", then
 * deactivates the rest by name. All nine named objects have to exist and be active when Awake
 * runs, since GameObject.Find skips inactive objects and a null result would throw on the very
 * next call. LightChange reads the same key and the same set of values to tint its light.
 */
using UnityEngine;

public class LevelGeneratorSelect : MonoBehaviour 
{

	/// <summary>
	/// Running in Awake puts the selection ahead of every Start call in the scene, so scripts that
	/// start later find only one generator active. Each branch keeps the same order: assign the
	/// field, then rename, then disable the others.
	/// </summary>
	private void Awake () 
	{
		//if the scenes in the menu are to be loaded, chooses the right generator for the level (currently corresponding to the loaded scene)

		if (PlayerPrefs.GetInt ("Level") == 100) {
			// Saved value 100 selects Level0Generator; the later branches map 1 to 7 onto
			// Level1Generator to Level7Generator and 9 onto HellmodeGenerator.
			GameObject.Find ("Level0Generator").GetComponent<RuntimeGeneratorBehaviour> ().levelGenerator = GameObject.Find ("Level0Generator");
			// The rename has to come after the field assignment, because the assignment line looks
			// the object up twice by its level name and both lookups would return null once it is
			// called "Generator".
			GameObject.Find ("Level0Generator").name = "Generator";
			// After SetActive(false) these objects are inactive, so GameObject.Find no longer
			// returns them and they cannot be switched back on through a later Find by name.
			GameObject.Find ("Level1Generator").SetActive (false);
			GameObject.Find ("Level2Generator").SetActive (false);
			GameObject.Find ("Level3Generator").SetActive (false);
			GameObject.Find ("Level4Generator").SetActive (false);
			GameObject.Find ("Level5Generator").SetActive (false);
			GameObject.Find ("Level6Generator").SetActive (false);
			GameObject.Find ("Level7Generator").SetActive (false);
			GameObject.Find ("HellmodeGenerator").SetActive (false);
		} else if (PlayerPrefs.GetInt ("Level") == 1) {
			GameObject.Find ("Level1Generator").GetComponent<RuntimeGeneratorBehaviour> ().levelGenerator = GameObject.Find ("Level1Generator");
			GameObject.Find ("Level1Generator").name = "Generator";
			GameObject.Find ("Level0Generator").SetActive (false);
			GameObject.Find ("Level2Generator").SetActive (false);
			GameObject.Find ("Level3Generator").SetActive (false);
			GameObject.Find ("Level4Generator").SetActive (false);
			GameObject.Find ("Level5Generator").SetActive (false);
			GameObject.Find ("Level6Generator").SetActive (false);
			GameObject.Find ("Level7Generator").SetActive (false);
			GameObject.Find ("HellmodeGenerator").SetActive (false);
		} else if (PlayerPrefs.GetInt ("Level") == 2) {
			GameObject.Find ("Level2Generator").GetComponent<RuntimeGeneratorBehaviour> ().levelGenerator = GameObject.Find ("Level2Generator");
			GameObject.Find ("Level2Generator").name = "Generator";
			GameObject.Find ("Level0Generator").SetActive (false);
			GameObject.Find ("Level1Generator").SetActive (false);
			GameObject.Find ("Level3Generator").SetActive (false);
			GameObject.Find ("Level4Generator").SetActive (false);
			GameObject.Find ("Level5Generator").SetActive (false);
			GameObject.Find ("Level6Generator").SetActive (false);
			GameObject.Find ("Level7Generator").SetActive (false);
			GameObject.Find ("HellmodeGenerator").SetActive (false);
		} else if (PlayerPrefs.GetInt ("Level") == 3) {
			GameObject.Find ("Level3Generator").GetComponent<RuntimeGeneratorBehaviour> ().levelGenerator = GameObject.Find ("Level3Generator");
			GameObject.Find ("Level3Generator").name = "Generator";
			GameObject.Find ("Level0Generator").SetActive (false);
			GameObject.Find ("Level1Generator").SetActive (false);
			GameObject.Find ("Level2Generator").SetActive (false);
			GameObject.Find ("Level4Generator").SetActive (false);
			GameObject.Find ("Level5Generator").SetActive (false);
			GameObject.Find ("Level6Generator").SetActive (false);
			GameObject.Find ("Level7Generator").SetActive (false);
			GameObject.Find ("HellmodeGenerator").SetActive (false);
		} else if (PlayerPrefs.GetInt ("Level") == 4) {
			GameObject.Find ("Level4Generator").GetComponent<RuntimeGeneratorBehaviour> ().levelGenerator = GameObject.Find ("Level4Generator");
			GameObject.Find ("Level4Generator").name = "Generator";
			GameObject.Find ("Level0Generator").SetActive (false);
			GameObject.Find ("Level1Generator").SetActive (false);
			GameObject.Find ("Level2Generator").SetActive (false);
			GameObject.Find ("Level3Generator").SetActive (false);
			GameObject.Find ("Level5Generator").SetActive (false);
			GameObject.Find ("Level6Generator").SetActive (false);
			GameObject.Find ("Level7Generator").SetActive (false);
			GameObject.Find ("HellmodeGenerator").SetActive (false);
		} else if (PlayerPrefs.GetInt ("Level") == 5) {
			GameObject.Find ("Level5Generator").GetComponent<RuntimeGeneratorBehaviour> ().levelGenerator = GameObject.Find ("Level5Generator");
			GameObject.Find ("Level5Generator").name = "Generator";
			GameObject.Find ("Level0Generator").SetActive (false);
			GameObject.Find ("Level1Generator").SetActive (false);
			GameObject.Find ("Level2Generator").SetActive (false);
			GameObject.Find ("Level3Generator").SetActive (false);
			GameObject.Find ("Level4Generator").SetActive (false);
			GameObject.Find ("Level6Generator").SetActive (false);
			GameObject.Find ("Level7Generator").SetActive (false);
			GameObject.Find ("HellmodeGenerator").SetActive (false);
		} else if (PlayerPrefs.GetInt ("Level") == 6) {
			GameObject.Find ("Level6Generator").GetComponent<RuntimeGeneratorBehaviour> ().levelGenerator = GameObject.Find ("Level6Generator");
			GameObject.Find ("Level6Generator").name = "Generator";
			GameObject.Find ("Level0Generator").SetActive (false);
			GameObject.Find ("Level1Generator").SetActive (false);
			GameObject.Find ("Level2Generator").SetActive (false);
			GameObject.Find ("Level3Generator").SetActive (false);
			GameObject.Find ("Level4Generator").SetActive (false);
			GameObject.Find ("Level5Generator").SetActive (false);
			GameObject.Find ("Level7Generator").SetActive (false);
			GameObject.Find ("HellmodeGenerator").SetActive (false);
		} else if (PlayerPrefs.GetInt ("Level") == 7) {
			GameObject.Find ("Level7Generator").GetComponent<RuntimeGeneratorBehaviour> ().levelGenerator = GameObject.Find ("Level7Generator");
			GameObject.Find ("Level7Generator").name = "Generator";
			GameObject.Find ("Level0Generator").SetActive (false);
			GameObject.Find ("Level1Generator").SetActive (false);
			GameObject.Find ("Level2Generator").SetActive (false);
			GameObject.Find ("Level3Generator").SetActive (false);
			GameObject.Find ("Level4Generator").SetActive (false);
			GameObject.Find ("Level5Generator").SetActive (false);
			GameObject.Find ("Level6Generator").SetActive (false);
			GameObject.Find ("HellmodeGenerator").SetActive (false);
		} else if (PlayerPrefs.GetInt ("Level") == 9) {
			// Value 9 is the only one that keeps HellmodeGenerator active; this branch disables
			// all eight numbered generators instead.
			GameObject.Find ("HellmodeGenerator").GetComponent<RuntimeGeneratorBehaviour> ().levelGenerator = GameObject.Find ("HellmodeGenerator");
			GameObject.Find ("HellmodeGenerator").name = "Generator";
			GameObject.Find ("Level0Generator").SetActive (false);
			GameObject.Find ("Level1Generator").SetActive (false);
			GameObject.Find ("Level2Generator").SetActive (false);
			GameObject.Find ("Level3Generator").SetActive (false);
			GameObject.Find ("Level4Generator").SetActive (false);
			GameObject.Find ("Level5Generator").SetActive (false);
			GameObject.Find ("Level6Generator").SetActive (false);
			GameObject.Find ("Level7Generator").SetActive (false);
		}

		//if the game is started from the first level (Transport) while in Unity
		//corresponding scripts are enabled, the rest of the (useless) scripts is disabled

		else {
			// Reached for every value outside 100, 1 to 7 and 9, for example 8, or 0 when no Level
			// key has been saved, since PlayerPrefs.GetInt then returns 0; the outcome is the same
			// as choosing level 1.
			GameObject.Find ("Level1Generator").GetComponent<RuntimeGeneratorBehaviour> ().levelGenerator = GameObject.Find ("Level1Generator");
			GameObject.Find ("Level1Generator").name = "Generator";
			GameObject.Find ("Level0Generator").SetActive (false);
			GameObject.Find ("Level2Generator").SetActive (false);
			GameObject.Find ("Level3Generator").SetActive (false);
			GameObject.Find ("Level4Generator").SetActive (false);
			GameObject.Find ("Level5Generator").SetActive (false);
			GameObject.Find ("Level6Generator").SetActive (false);
			GameObject.Find ("Level7Generator").SetActive (false);
			GameObject.Find ("HellmodeGenerator").SetActive (false);
		}
	}
}
