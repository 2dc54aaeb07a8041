using UnityEngine;
using System;

/// <summary>
/// A third overlay, so that a fade can run beside CameraFade's and CameraFade2's.
/// </summary>
public class CameraFade3 : CameraFade {

	public static new void StartAlphaFade (Color colour, bool isFadeIn, float duration, float delay, Action onFinish = null) {
		Fade<CameraFade3>(colour, isFadeIn, duration, delay, onFinish);
	}
}
