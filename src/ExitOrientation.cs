/*
 * At start, casts a ten-unit upward ray on myLayerMask2. If it hits a collider named RoomCeiling,
 * it hides hit2.transform, which is the attached rigidbody's object when there is one.
 */
using UnityEngine;

public class ExitOrientation : MonoBehaviour {

	public LayerMask myLayerMask;
	protected RaycastHit hit;
		public LayerMask myLayerMask2;
	protected RaycastHit hit2;
	
	// Use this for initialization
	void Start () {
		if (Physics.Raycast(transform.position, Vector3.left, out hit, 1f, myLayerMask))
		{
			if (hit.collider.name == "RoomWall")
			{
				
			}
		}
		
		if (Physics.Raycast(transform.position, Vector3.up, out hit2, 10f, myLayerMask2))
		{
			if (hit2.collider.name == "RoomCeiling")
			{
				hit2.transform.gameObject.SetActive(false);
			}
		}
	}
}
