/*
 * Clears geometry that would overlap an elevator shaft. At start it hides any object named "Door"
 * within two units along the four horizontal world axes. While a trigger overlap lasts, it hides
 * or turns room pieces that match by exact name. Some matches hide the collider's parent or
 * grandparent, so the hierarchy depth of those prefabs matters.
 */
using UnityEngine;

public class ElevatorCollision : MonoBehaviour {

	public LayerMask myLayerMask;
	protected RaycastHit hit;
	public bool runOnce;
	protected int rotateCount;

	// Use this for initialization
	void Start () {
		// All four casts reuse the hit field, so it holds only the latest result. The directions
		// are world axes, so the object's own rotation has no effect.
		if (Physics.Raycast(transform.position, Vector3.forward, out hit, 2f, myLayerMask))
		{
			Debug.DrawRay(transform.position, Vector3.forward * 2f);
			if (hit.collider.name == "Door")
			{
				hit.collider.gameObject.SetActive(false);
			}
		}
		
		if (Physics.Raycast(transform.position, Vector3.left, out hit, 2f, myLayerMask))
		{
			Debug.DrawRay(transform.position, Vector3.left * 2f);
			if (hit.collider.name == "Door")
			{
				hit.collider.gameObject.SetActive(false);
			}
		}
		
		if (Physics.Raycast(transform.position, Vector3.right, out hit, 2f, myLayerMask))
		{
			Debug.DrawRay(transform.position, Vector3.right * 2f);
			if (hit.collider.name == "Door")
			{
				hit.collider.gameObject.SetActive(false);
			}
		}
		
		if (Physics.Raycast(transform.position, Vector3.back, out hit, 2f, myLayerMask))
		{
			Debug.DrawRay(transform.position, Vector3.back * 2f);
			if (hit.collider.name == "Door")
			{
				hit.collider.gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Unity calls this every physics step while another collider stays inside the trigger, so a
	/// matching branch can fire many times. The tests are separate ifs, so one object can match
	/// more than one.
	/// </summary>
	void OnTriggerStay(Collider other) {

		if (runOnce == false)
		{
			if (other.gameObject.name == "Column Bounds")
			{
				other.gameObject.transform.parent.gameObject.SetActive(false);
			}			
			
			if (other.gameObject.name == "pipe-bend")
			{
				other.gameObject.SetActive(false);
			}
	
			if (other.gameObject.name == "RoomCeiling")
			{
				other.gameObject.SetActive(false);
			}	
					
			if (other.gameObject.name == "RoomFloorCorner" 
			|| other.gameObject.name == "RoomFloor"
			|| other.gameObject.name == "RoomFloorBorder" 
			|| other.gameObject.name == "RoomFloorInside" )
			
			{
				other.gameObject.SetActive(false);
			}
			
			// The name is tested first, so the grandparent lookup only happens for "Top01". Such
			// an object must sit two levels under its "RoomFloorInside" root.
			if (other.gameObject.name == "Top01" && other.transform.parent.parent.gameObject.name == "RoomFloorInside")
			{
				other.transform.parent.parent.gameObject.SetActive(false);
			}
			
			if (other.gameObject.name == "BrickWallFloor" && other.transform.parent.gameObject.name == "RoomFloorInside")
			{
				other.transform.parent.gameObject.SetActive(false);
			}
			
			if (other.gameObject.name == "Stairs Border" && other.transform.parent.parent.gameObject.name == "RoomFloorInside")
			{
				// Flips the stairs root 180 degrees about its local y axis on each stay call.
				// rotateCount is shared by every stairs piece this trigger touches. On the fifth
				// flip the count reaches 5, passes the > 4 test, and the root is hidden.
				other.transform.parent.parent.localEulerAngles = new Vector3 (other.transform.parent.parent.localEulerAngles.x, other.transform.parent.parent.localEulerAngles.y - 180f, other.transform.parent.parent.localEulerAngles.z);
				rotateCount += 1;
				
				if (rotateCount > 4)
				{
					other.transform.parent.parent.gameObject.SetActive(false);
					Debug.Log ("ROTATE SECRET STAIRS FAILED - HIDING FROM ELEVATOR");
				}
			}
			
			if (other.gameObject.name == "Secret Room Small" && other.transform.parent.gameObject.name == "RoomFloorInside")
			{
			}
			
			if (other.gameObject.name == "Base")
			{
				other.transform.parent.gameObject.SetActive(false);
			}
			
			if (other.gameObject.name == "wall02c")
			{
				other.gameObject.SetActive(false);
			}
			
			if (other.gameObject.name == "wall02d")
			{
				other.gameObject.SetActive(false);
			}
			
			if (other.gameObject.name == "Dead Skeleton")
			{
				other.gameObject.SetActive(false);
				Debug.Log ("HIDING DEAD SKELETON");
			}
		}
	}
}
