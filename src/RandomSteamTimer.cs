using UnityEngine;

/// <summary>
/// Set while a steam vent's burst is running, so no other vent bursts; it clears itself holdTime
/// seconds after it was set.
/// </summary>
public static class RandomSteamTimer {

	public static float holdTime = 5f;

	static bool bursting;
	static float setTime;

	public static bool RandomSteamBool {
		get { return bursting && Time.time - setTime < holdTime; }
		set { bursting = value; setTime = Time.time; }
	}
}
