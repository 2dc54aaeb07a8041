/// <summary>
/// Set while a steam vent's burst is running, so no other vent bursts.
/// </summary>
public static class RandomSteamTimer {

	public static bool RandomSteamBool;
}
