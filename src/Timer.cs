using UnityEngine;

/// <summary>
/// The level's time limit. Once started it counts down and shows the time left; at zero the player
/// dies.
/// </summary>
public class Timer : MonoBehaviour {

	public bool startTimer;
	public bool hellmode;
	public float timeLeft = 300f; // Set in inspector
	public GUIStyle timerStyle;

	void Update () {
		if(startTimer && timeLeft > 0){
			timeLeft -= Time.deltaTime;
			if(timeLeft <= 0){
				timeLeft = 0;
				Camera.main.transform.GetComponentInParent<Health>().Attack(100);
			}
		}
	}

	void OnGUI () {
		if(startTimer){
			GUI.Box(new Rect(Screen.width/2-100, 0, 200, 50), Mathf.FloorToInt(timeLeft/60)+":"+Mathf.FloorToInt(timeLeft%60).ToString("00"), timerStyle);
		}
	}
}
