using UnityEngine;

public static class RendererExtensions {

	/// <summary>
	/// True when the renderer's centre lies in front of the camera, within its field of view and
	/// its far clip plane.
	/// </summary>
	public static bool IsVisibleFrom (this Renderer renderer, Camera camera) {
		Vector3 toRenderer = renderer.bounds.center - camera.transform.position;
		return toRenderer.magnitude <= camera.farClipPlane && Vector3.Angle(camera.transform.forward, toRenderer) <= camera.fieldOfView / 2;
	}
}
