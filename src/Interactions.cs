using UnityEngine;

/// <summary>
/// What the player is standing on or using, on the player body. The shared timers count down every
/// frame and stop at exactly 0, since the scares that set them wait for == 0.
/// </summary>
public class Interactions : MonoBehaviour {

	public bool onElevator;
	public bool onFenceSteam;
	public bool onTrain;
	public bool onGrass;
	public int lampCount;
	public float fenceSteamTimer;
	public float sparkTimer;
	public float skeletonFallTimer;

	void Update () {
		fenceSteamTimer = Mathf.Max(0f, fenceSteamTimer - Time.deltaTime);
		sparkTimer = Mathf.Max(0f, sparkTimer - Time.deltaTime);
		skeletonFallTimer = Mathf.Max(0f, skeletonFallTimer - Time.deltaTime);
	}
}
