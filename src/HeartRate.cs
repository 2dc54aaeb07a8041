/// <summary>
/// Set by every scare that should jolt the player's heart.
/// </summary>
public static class HeartRate {

	public static bool heartShock;
}
