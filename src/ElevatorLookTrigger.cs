/*
 * Each frame, once this object's renderer is visible to any camera, this shows the Mesh and Chain
 * renderers of BodyBag01 and BodyBag02 and plays their chain sounds.
 */
using UnityEngine;

public class ElevatorLookTrigger : MonoBehaviour {
	
void Update () {
		if (GetComponent<Renderer>().isVisible && GameObject.Find("BodyBag01").transform.Find("MaryElevatorTrigger").GetComponent<Renderer>().enabled == false)
		{
		GameObject.Find("BodyBag01").transform.Find("Mesh").GetComponent<Renderer>().enabled = true;
		GameObject.Find("BodyBag01").transform.Find("Chain").GetComponent<Renderer>().enabled = true;
		GameObject.Find("BodyBag01").transform.Find("Chain").GetComponent<AudioSource>().Play();
		
		GameObject.Find("BodyBag02").transform.Find("Mesh").GetComponent<Renderer>().enabled = true;
		GameObject.Find("BodyBag02").transform.Find("Chain").GetComponent<Renderer>().enabled = true;
		GameObject.Find("BodyBag02").transform.Find("Chain").GetComponent<AudioSource>().Play();
		
		// Enabling this renderer makes the check above fail from then on, so the reveal runs once.
		GameObject.Find("BodyBag01").transform.Find("MaryElevatorTrigger").GetComponent<Renderer>().enabled = true;
		}
		}
}
