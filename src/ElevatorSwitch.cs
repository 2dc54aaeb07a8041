/*
 * Sets up an elevator wheel. Its children are hidden on an exit elevator while Inventory.artifact
 * is 0 and shown otherwise. ConnectWheel later shows them, and ElevatorStart plays the turn once.
 */
using UnityEngine;

public class ElevatorSwitch : MonoBehaviour {
	
	public bool open;	
	public bool unlocked;
	public float lockCounter;
	public AudioClip openElevatorSound;
	protected bool playOnce;
	protected bool connectOnce;
	public AudioClip connectWheel;
	
	void Awake () 
	{
		if (Inventory.artifact == 0 && transform.parent.parent.GetComponent<Elevator>().elevatorExit == true)
		{
			foreach (Transform child in transform) 
			{ 
				child.gameObject.SetActive(false); 
			}
		}
		
		else foreach (Transform child in transform) 
		{
			child.gameObject.SetActive(true); 
		}
	
	// With integer arguments the upper bound is exclusive, so this yields 4 to 7.
	lockCounter = UnityEngine.Random.Range(4, 8);
	
	transform.parent.FindChild("Dial01").gameObject.SetActive(false);
	
		// Dial01 is always hidden; Dial02 stays only in the scene named Main.
		if (Application.loadedLevelName != "Main")
		{
		transform.parent.FindChild("Dial02").gameObject.SetActive(false);
		}
}
	
	public void ElevatorStart ()
	{
		if (playOnce == false)
		{				
		AudioSource.PlayClipAtPoint(openElevatorSound, transform.position);	
		GetComponent<Animation>().Play("elevator-wheel-turn");
		playOnce = true;
		}
		
	}
	
	public void ConnectWheel ()
	{	
		if (connectOnce == false)
		{
		connectOnce = true;
		AudioSource.PlayClipAtPoint(connectWheel, transform.position);	
		
			foreach (Transform child in transform)
			{
				child.gameObject.SetActive(true);
			}
			
		}
	}
}
