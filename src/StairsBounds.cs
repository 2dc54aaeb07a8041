/*
 * While a trigger overlaps this one, it deactivates the parent of any collider named exactly
 * Column Bounds or Door, every physics step.
 */
using UnityEngine;

public class StairsBounds : MonoBehaviour 
{
	void OnTriggerStay(Collider other)
	{
		if(other.gameObject.name == "Column Bounds")
		{
			other.gameObject.transform.parent.gameObject.SetActive(false);
			Debug.Log("HIDING COLUMN");
		}

		if(other.gameObject.name == "Door")
		{
			other.gameObject.transform.parent.gameObject.SetActive(false);
			Debug.Log("HIDING DOOR");
		}
	}
}
