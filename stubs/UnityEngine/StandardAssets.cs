// Stand-in for Unity's Standard Assets: CrossPlatformInputManager, which hands on to Input's
// buttons, and the BlurOptimized image effect, a Behaviour that draws nothing.
namespace UnityStandardAssets.CrossPlatformInput {
	using UnityEngine;

	public static class CrossPlatformInputManager {
		public static bool GetButton (string name) { return Input.GetButton(name); }
		public static bool GetButtonDown (string name) { return Input.GetButtonDown(name); }
		public static bool GetButtonUp (string name) { return Input.GetButtonUp(name); }
	}
}

namespace UnityStandardAssets.ImageEffects {
	using UnityEngine;

	public class BlurOptimized : MonoBehaviour { }
}
