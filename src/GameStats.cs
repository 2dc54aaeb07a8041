using UnityEngine;

/// <summary>
/// The journal's lifetime counts, kept in PlayerPrefs under the keys that Title reads.
/// </summary>
public static class GameStats {

	public static void TotalFilm () { Add("totalFilm"); }
	public static void TotalBreath () { Add("totalBreath"); }
	public static void TotalJump () { Add("totalJump"); }
	public static void TotalCandlesFound () { Add("totalCandlesFound"); }
	public static void TotalMap () { Add("totalMap"); }

	static void Add (string key) {
		PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key) + 1);
	}

	/// <summary>
	/// Zeroes every journal stat. The quickest times go to Infinity, which the journal shows as no
	/// record, since any real time is lower.
	/// </summary>
	public static void ResetStats () {
		PlayerPrefs.SetFloat("totalTime", 0);
		PlayerPrefs.SetFloat("longestDungeonTime", 0);
		PlayerPrefs.SetFloat("quickestDungeonTime", Mathf.Infinity);
		PlayerPrefs.SetInt("totalDeaths", 0);
		PlayerPrefs.SetFloat("quickestDeathTime", Mathf.Infinity);
		PlayerPrefs.SetInt("totalChests", 0);
		PlayerPrefs.SetInt("totalDoors", 0);
		PlayerPrefs.SetInt("totalSecretWalls", 0);
		PlayerPrefs.SetInt("totalNotes", 0);
		PlayerPrefs.SetInt("totalNewspaper", 0);
		PlayerPrefs.SetInt("totalCandlesFound", 0);
		PlayerPrefs.SetInt("totalCandlesUsed", 0);
		PlayerPrefs.SetInt("totalBtoBlow", 0);
		PlayerPrefs.SetInt("totalSparkLight", 0);
		PlayerPrefs.SetFloat("totalSprintTime", 0);
		PlayerPrefs.SetInt("totalBreath", 0);
		PlayerPrefs.SetInt("totalJump", 0);
		PlayerPrefs.SetInt("totalMap", 0);
	}
}
