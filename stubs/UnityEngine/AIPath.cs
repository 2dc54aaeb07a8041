// Stand-in for the pathfinding package's AIPath: no path search; while it can move, it walks its
// object straight towards its target at its speed.
using UnityEngine;

public class AIPath : MonoBehaviour {
	public Transform target;
	public bool canMove = true;
	public bool canSearch = true;
	public float speed = 3f;
	public float pickNextWaypointDist = 2f;

	public void Update () {
		if (!canMove || target == null) return;
		Vector3 way = target.position - transform.position;
		float step = speed * Time.deltaTime;
		transform.position = way.magnitude <= step ? target.position : transform.position + way.normalized * step;
	}
}
