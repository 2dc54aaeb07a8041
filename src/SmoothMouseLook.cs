/*
 * Turns mouse and right-stick input into look rotation: each axis accumulates input times
 * sensitivity, is clamped by ClampAngle and becomes an AngleAxis rotation. In MouseXAndY mode yaw
 * goes to the player object and pitch goes to this transform, applied on top of the rotation
 * stored in Start.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Mouse Look")]

public class SmoothMouseLook : MonoBehaviour
{
	
	public enum RotationAxes
	{
		MouseXAndY = 0,
		MouseX = 1,
		MouseY = 2
	}
	public RotationAxes axes = RotationAxes.MouseXAndY;
	
	public float sensitivityX = 15F;
	
	public float sensitivityY = 15F;
	
	public float minimumX = -360F;
	
	public float maximumX = 360F;
	
	public float minimumY = -60F;
	
	public float maximumY = 60F;

	public bool lockCursor = false;  // Locks the cursor to the game window on startup
	
	private float rotationX = 0F;
	
	private float rotationY = 0F;

	private GameObject thePlayer;
	
	private Quaternion originalRotation;

	void Update ()
	{
		if (axes == RotationAxes.MouseXAndY)
		{
			rotationX += Input.GetAxis("Mouse X") * sensitivityX;
			rotationY += Input.GetAxis("Mouse Y") * sensitivityY;

			// Joystick input adds to the same totals, so the mouse and the stick can act together.
			rotationX += Input.GetAxis("Joy Right X") * sensitivityX;
			rotationY += Input.GetAxis("Joy Right Y") * sensitivityY;

			rotationX = ClampAngle (rotationX, minimumX, maximumX);
			rotationY = ClampAngle (rotationY, minimumY, maximumY);
			
			Quaternion xQuaternion = Quaternion.AngleAxis (rotationX, Vector3.up);
			// Rotating by rotationY about -right matches rotating by -rotationY about right in the
			// MouseY branch.
			Quaternion yQuaternion = Quaternion.AngleAxis (rotationY, -Vector3.right);

			if (thePlayer == null)
			{
				// The player is looked up once by name, preferring ThePlayer02 when it exists, and
				// then cached.
				if (GameObject.Find("ThePlayer02") == null)
				{
					thePlayer = GameObject.Find("ThePlayer");
				}
				else
				{
					thePlayer = GameObject.Find("ThePlayer02");
				}
			}

			thePlayer.transform.localRotation = xQuaternion;
			transform.localRotation = originalRotation * yQuaternion;
		}	
	
		else if (axes == RotationAxes.MouseX)
		{
			rotationX += Input.GetAxis("Mouse X") * sensitivityX;
			rotationX += Input.GetAxis("Joy Right X") * sensitivityX;
			rotationX = ClampAngle (rotationX, minimumX, maximumX);
				
			Quaternion xQuaternion = Quaternion.AngleAxis (rotationX, Vector3.up);
			transform.localRotation = originalRotation * xQuaternion;
		}
		
		else
		{
			rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
			rotationY += Input.GetAxis("Joy Right Y") * sensitivityY;
			rotationY = ClampAngle (rotationY, minimumY, maximumY);

			Quaternion yQuaternion = Quaternion.AngleAxis (-rotationY, Vector3.right);
	
			transform.localRotation = originalRotation * yQuaternion;
		}
	}
	
	void Start ()
	{
		// Make the rigid body not change rotation
		if (GetComponent<Rigidbody>())
		{
			GetComponent<Rigidbody>().freezeRotation = true;
		}

		originalRotation = transform.localRotation;

		if (lockCursor)
		{ 
			Cursor.lockState = CursorLockMode.Locked; 
			Cursor.visible = false; 
		}
		else 
		{ 
			Cursor.lockState = CursorLockMode.None; 
			Cursor.visible = true;
		}

		// These lines run after the lockCursor branch, leaving the cursor locked and hidden once
		// Start ends.
		Cursor.lockState = CursorLockMode.Locked;
		Cursor.visible = false;
	}
	
	public static float ClampAngle (float angle, float min, float max)
	{
		// Only one turn of 360 is removed before clamping: 370 becomes 10, and with the default
		// -60 to 60 pitch range, 100 stays 100 and clamps to 60.
		if (angle < -360F)
		{
			angle += 360F;
		}

		if (angle > 360F)
		{
			angle -= 360F;
		}

		return Mathf.Clamp(angle, min, max);
	}
}
