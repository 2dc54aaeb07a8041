/*
 * Scripted blackout of a hallway. Calling lightsBlowOutStart runs a coroutine that turns off ten
 * assigned light objects in stages and plays sounds at this object's position. It starts 5 s after
 * the call and steps every 0.5 s. Each call starts its own sequence, so two calls overlap.
 */
using UnityEngine;
using System.Collections;

public class HallwayLights : MonoBehaviour {

	public GameObject light01;
	public GameObject light02;
	public GameObject light03;
	public GameObject light04;
	public GameObject light05;
	public GameObject light06;
	public GameObject light07;
	public GameObject light08;
	public GameObject light09;
	public GameObject light10;
	public AudioClip scaredBreathing;
	public AudioClip lightPopHallway;
	public AudioClip lightPopHallwayMusic;
	public AudioClip lightPopShock;
	
	public void lightsBlowOutStart () {
		StartCoroutine (lightsBlowOut ());
	}
	
	/// <summary>
	/// Timeline: light01 and the shock pop at 5.0 s, and lights 02–04 at 5.5 s. At 6.0 s the music
	/// and breathing play and lights 05–07 go out. Then light08 at 6.5 s, light09 at 7.0 s and
	/// light10 at 7.5 s. Deactivating this GameObject stops the coroutine partway.
	/// </summary>
	IEnumerator lightsBlowOut () {
		yield return new WaitForSeconds (5);
		AudioSource.PlayClipAtPoint(lightPopShock,transform.position);
		light01.SetActive(false);
		yield return new WaitForSeconds (0.5f);
			light02.SetActive(false);
			light03.SetActive(false);
			light04.SetActive(false);
		yield return new WaitForSeconds (0.5f);
		AudioSource.PlayClipAtPoint(lightPopHallwayMusic,transform.position);
		AudioSource.PlayClipAtPoint(scaredBreathing,transform.position);
			light05.SetActive(false);
			light06.SetActive(false);
			light07.SetActive(false);
		yield return new WaitForSeconds (0.5f);
			light08.SetActive(false);
		yield return new WaitForSeconds (0.5f);
			light09.SetActive(false);
		yield return new WaitForSeconds (0.5f);
			light10.SetActive(false);
	}
}
