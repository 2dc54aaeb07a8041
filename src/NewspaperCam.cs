/*
 * Drives the newspaper overlay: a separate camera, kept at a fixed position, is enabled and
 * animated up while the static theNewspaper flag is true, and animated down when it is false.
 * Raising and lowering swap the News Background renderer with the FogOfWar renderer; lowering also
 * turns the camera off. The flag is forced false whenever the living player stands on the
 * elevator, and nothing animates during a random scare.
 */
using UnityEngine;

public class NewspaperCam : MonoBehaviour 
{
	public static
	bool theNewspaper;

	public static
	bool newsTimeout;
		
	public AudioClip newspaperSound;
		
	protected
	bool showWarningOnce;
	
	protected
	GameObject theNewspaperObject;
	
	protected
	GameObject fogObject;
	
	public Texture2D[] newspaperTextures;
	
	protected
	void Awake()
	{
		transform.GetComponent<Camera>().enabled = false;
	}
	
	protected
	void Start()
	{
		theNewspaperObject = GameObject.Find("News Background");
		theNewspaperObject.GetComponent<Renderer>().enabled = false;
		fogObject = GameObject.Find("FogOfWar");
	}
	
	protected
	void Update()
	{
		transform.position = new Vector3(20.5f, 50f, 20.5f);
		
		// The Health and Interactions lookups expect the main camera to sit under an object
		// carrying both components.
		if(!Camera.main.transform.GetComponentInParent<Health>().dead && Camera.main.transform.GetComponentInParent<Interactions>().onElevator)
		{
			theNewspaper = false;
		}
	}
	
	protected
	void NewspaperUp()
	{
		theNewspaperObject.GetComponent<Renderer>().enabled = true;
		fogObject.GetComponent<Renderer>().enabled = false;
		AudioSource.PlayClipAtPoint (newspaperSound, transform.position);
	}
	
	protected
	void NewspaperDown()
	{
		transform.GetComponent<Camera>().enabled = false;
		theNewspaperObject.GetComponent<Renderer>().enabled = false;
		fogObject.GetComponent<Renderer>().enabled = true;
	}
	
	protected
	void NewsReady()
	{
		newsTimeout = true;
	}
	
	protected
	void NewsNotReady()
	{
		newsTimeout = false;
	}
	
	protected
	void OnGUI()
	{

		if(!RandomScare.randomScareInProgress)
		{
            if(theNewspaper)
            {
                transform.GetComponent<Camera>().enabled = true;
                transform.GetComponent<Animation>().Play("newspaper-up");
            }
            if(!theNewspaper)
            {
                transform.GetComponent<Animation>().Play("newspaper-down");
            }
		}
	}
}
