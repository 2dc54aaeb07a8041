// Stand-in for the touch joystick's VirtualJoystickRegion: VJRnormals is the stick's direction,
// which the host sets.
using UnityEngine;

public class VirtualJoystickRegion : MonoBehaviour {
	public static Vector2 VJRnormals;
}
