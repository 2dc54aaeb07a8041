/*
 * Mirrors the newspaper overlay for notes: the static theNote flag, read in OnGUI unless a random
 * scare is running, enables this camera and plays note-up, or plays note-down. Showing the note
 * enables the Note Background renderer and its Note Background Paper child and hides FogOfWar;
 * hiding reverses all three and disables the camera. A living player on the elevator has theNote
 * cleared each frame, and the camera is pinned to one fixed spot.
 */
using UnityEngine;

public class NoteCam : MonoBehaviour 
{
	public static
	bool theNote;

	public static
	bool timeout;
		
	public AudioClip noteSound;
		
	protected
	bool showWarningOnce;
	
	protected
	GameObject theNoteObject;
	
	protected
	GameObject fogObject;
	
	public Texture2D[] noteTextures;
	
	protected
	void Awake()
	{
		transform.GetComponent<Camera>().enabled = false;
	}
	
	protected
	void Start()
	{
		theNoteObject = GameObject.Find("Note Background");
		theNoteObject.GetComponent<Renderer>().enabled = false;
		fogObject = GameObject.Find("FogOfWar");
	}
	
	protected
	void Update()
	{
		transform.position = new Vector3(20.5f, 50f, 20.5f);
		
		if(!Camera.main.transform.GetComponentInParent<Health>().dead && Camera.main.transform.GetComponentInParent<Interactions>().onElevator)
		{
			theNote = false;
		}
	}
	
	protected
	void NoteUp()
	{
		theNoteObject.GetComponent<Renderer>().enabled = true;
		theNoteObject.transform.FindChild("Note Background Paper").GetComponent<Renderer>().enabled = true;
		fogObject.GetComponent<Renderer>().enabled = false;
		AudioSource.PlayClipAtPoint (noteSound, transform.position);
	}
	
	protected
	void NoteDown()
	{
		transform.GetComponent<Camera>().enabled = false;
		// The parent and child renderers are both toggled, so the paper must keep the child name
		// Note Background Paper for FindChild to find it.
		theNoteObject.transform.FindChild("Note Background Paper").GetComponent<Renderer>().enabled = false;
		theNoteObject.GetComponent<Renderer>().enabled = false;
		fogObject.GetComponent<Renderer>().enabled = true;
	}
	
	protected
	void NoteReady()
	{
		timeout = true;
	}
	
	protected
	void NoteNotReady()
	{
		timeout = false;
	}
	
	protected
	void OnGUI()
	{

		if(!RandomScare.randomScareInProgress)
		{
            if(theNote)
            {
                transform.GetComponent<Camera>().enabled = true;
                transform.GetComponent<Animation>().Play("note-up");
            }
            if(!theNote)
            {
                transform.GetComponent<Animation>().Play("note-down");
            }
		}
	}
}
