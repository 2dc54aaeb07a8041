/*
 * Each frame, follows the camera parent's horizontal position while keeping its own height.
 */
using UnityEngine;

public class PlayerStage : MonoBehaviour {

	void Update () {
		transform.position = new Vector3(Camera.main.transform.parent.position.x, transform.position.y, Camera.main.transform.parent.position.z);
	}
}
