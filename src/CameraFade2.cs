using UnityEngine;
using System;

/// <summary>
/// A second overlay, so that a fade can run beside CameraFade's.
/// </summary>
public class CameraFade2 : CameraFade {

	public static new void StartAlphaFade (Color colour, bool isFadeIn, float duration, float delay, Action onFinish = null) {
		Fade<CameraFade2>(colour, isFadeIn, duration, delay, onFinish);
	}
}
