/*
 * Holds a completion flag and the lines of text for one query.
 */
using UnityEngine;

public class Query : MonoBehaviour {

	public bool queryComplete;
	public string[] queryText;
}
