using UnityEngine;
using System;

/// <summary>
/// A full-screen overlay of one colour, made on demand. After the delay it fades in (from the
/// colour to the scene) or out (from the scene to the colour) over the duration, then calls
/// onFinish once. A new fade on the same class replaces the one running; CameraFade2 and
/// CameraFade3 are the same overlay again, so that three fades can run at once.
/// </summary>
public class CameraFade : MonoBehaviour {

	protected Color fadeColour;
	protected bool fadeIn;
	protected float fadeDuration;
	protected float fadeDelay;
	protected float fadeStart;
	protected Action fadeFinish;

	public static void StartAlphaFade (Color colour, bool isFadeIn, float duration, float delay, Action onFinish = null) {
		Fade<CameraFade>(colour, isFadeIn, duration, delay, onFinish);
	}

	protected static void Fade<T> (Color colour, bool isFadeIn, float duration, float delay, Action onFinish) where T : CameraFade {
		GameObject overlay = GameObject.Find(typeof(T).Name);
		if(overlay == null){
			overlay = new GameObject(typeof(T).Name);
			overlay.AddComponent<T>();
		}
		CameraFade fade = overlay.GetComponent<T>();
		fade.fadeColour = colour;
		fade.fadeIn = isFadeIn;
		fade.fadeDuration = duration;
		fade.fadeDelay = delay;
		fade.fadeStart = Time.time;
		fade.fadeFinish = onFinish;
	}

	// How much of the colour covers the screen, from 0 to 1
	public float alpha {
		get {
			float t = fadeDuration > 0 ? Mathf.Clamp((Time.time - fadeStart - fadeDelay) / fadeDuration, 0, 1) : 1;
			return fadeIn ? 1 - t : t;
		}
	}

	void Update () {
		// The callback is cleared before it runs, so it runs once even if it starts a new fade
		if(fadeFinish != null && Time.time >= fadeStart + fadeDelay + fadeDuration){
			Action finish = fadeFinish;
			fadeFinish = null;
			finish();
		}
	}

	void OnGUI () {
		GUI.depth = -1000;
		GUI.color = new Color(fadeColour.r, fadeColour.g, fadeColour.b, alpha);
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Texture2D.whiteTexture);
		GUI.color = Color.white;
	}
}
