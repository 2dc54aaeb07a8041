/*
 * Drives a switchable TV whose on/off state is the enabled state of the Spotlight light under the
 * sibling Static object. Start mirrors that light into on and picks the material and audio clip
 * from the saved Level value. tvSwitch toggles the light, material and audio mute, and counts
 * switch-ons; once the count reaches a per-TV limit drawn in Start, the TV breaks for good instead
 * of turning on.
 */
using UnityEngine;

public class TV : MonoBehaviour 
{
	public AudioClip onSound;
	public AudioClip offSound;
	public AudioClip staticSound;
	public AudioClip vid01Sound;
	public AudioClip vid02Sound;
	public AudioClip vid03Sound;
	public AudioClip vid04Sound;
	public AudioClip tvPopSound;
	public bool on;
	public Material tvOn;
	public Material tvOn02;
	public Material tvOn03;
	public Material tvOn04;
	public Material tvStatic;
	public Material tvCracked;
	public Material tvOff;
	protected bool videoComplete;
	/// <summary>
	/// Counts switch-on attempts, including the one that breaks the TV.
	/// </summary>
	protected int onNumber;
	/// <summary>
	/// Integer Range(4,10) gives 4 to 9; with 4, switch-ons one to three work and the fourth breaks
	/// the TV.
	/// </summary>
	protected int onRandomNumber;
	
	void Start () 
	{
		onRandomNumber = Random.Range(4,10);
		on = transform.parent.FindChild("Static").FindChild("Spotlight").GetComponent<Light>().enabled;
		
		// When off, the audio is both muted and paused, so no clip plays until a switch-on calls
		// Play.
		if(!transform.parent.FindChild("Static").FindChild("Spotlight").GetComponent<Light>().enabled)
		{
			on = false;
			transform.parent.FindChild("Static").transform.gameObject.GetComponent<Renderer>().material = tvOff;
			transform.parent.FindChild("Static").GetComponent<AudioSource>().mute = true;
			transform.parent.FindChild("Static").GetComponent<AudioSource>().Pause();
		}
		else
		{
			//Turn it on
			on = true;
			// Level values 1, 2, 3 and 6 share the first video; 4, 5 and 7 each get their own. Any
			// other value keeps the material and clip set in the editor, but the audio still
			// unmutes and plays.
			if(PlayerPrefs.GetInt("Level") == 1 || PlayerPrefs.GetInt("Level") == 2 || PlayerPrefs.GetInt("Level") == 3 || PlayerPrefs.GetInt("Level") == 6)
			{
				transform.parent.FindChild("Static").transform.gameObject.GetComponent<Renderer>().material = tvOn;
				transform.parent.FindChild("Static").GetComponent<AudioSource>().clip = vid01Sound;
			}

			if(PlayerPrefs.GetInt("Level") == 4)
			{
				transform.parent.FindChild("Static").transform.gameObject.GetComponent<Renderer>().material = tvOn02;
				transform.parent.FindChild("Static").GetComponent<AudioSource>().clip = vid02Sound;
			}

			if(PlayerPrefs.GetInt("Level") == 5)
			{
				transform.parent.FindChild("Static").transform.gameObject.GetComponent<Renderer>().material = tvOn03;
				transform.parent.FindChild("Static").GetComponent<AudioSource>().clip = vid03Sound;
			}

			if(PlayerPrefs.GetInt("Level") == 7)
			{
				transform.parent.FindChild("Static").transform.gameObject.GetComponent<Renderer>().material = tvOn04;
				transform.parent.FindChild("Static").GetComponent<AudioSource>().clip = vid04Sound;
			}
				
			transform.parent.FindChild("Static").GetComponent<AudioSource>().mute = false;
			transform.parent.FindChild("Static").GetComponent<AudioSource>().Play();
		}
	}
	
	void Update () 
	{
	}

	//SWITCH
	public void tvSwitch()
	{
		//Turn it off
		if(transform.parent.FindChild("Static").FindChild("Spotlight").GetComponent<Light>().enabled)
		{
			on = false;
			AudioSource.PlayClipAtPoint(offSound, transform.position);
			transform.parent.FindChild("Static").transform.gameObject.GetComponent<Renderer>().material = tvOff;
			// Muting instead of pausing leaves the source playing, so a later switch-on does not
			// restart the clip.
			transform.parent.FindChild("Static").GetComponent<AudioSource>().mute = true;
			// The light is enabled in this branch, so the toggle turns it off.
			transform.parent.FindChild("Static").FindChild("Spotlight").GetComponent<Light>().enabled = !transform.parent.FindChild("Static").FindChild("Spotlight").GetComponent<Light>().enabled;
		}
		else
			//Turn it on
		{
			onNumber ++;
			// onNumber is incremented before the check, so the TV turns on only while the count is
			// below onRandomNumber.
			if(onNumber < onRandomNumber)
			{
				on = true;
				AudioSource.PlayClipAtPoint(onSound, transform.position);
				if(PlayerPrefs.GetInt("Level") == 1 || PlayerPrefs.GetInt("Level") == 2 || PlayerPrefs.GetInt("Level") == 3 || PlayerPrefs.GetInt("Level") == 6)
				{
					transform.parent.FindChild("Static").transform.gameObject.GetComponent<Renderer>().material = tvOn;
					transform.parent.FindChild("Static").GetComponent<AudioSource>().clip = vid01Sound;
				}

				if(PlayerPrefs.GetInt("Level") == 4)
				{
					transform.parent.FindChild("Static").transform.gameObject.GetComponent<Renderer>().material = tvOn02;
					transform.parent.FindChild("Static").GetComponent<AudioSource>().clip = vid02Sound;
				}

				if(PlayerPrefs.GetInt("Level") == 5)
				{
					transform.parent.FindChild("Static").transform.gameObject.GetComponent<Renderer>().material = tvOn03;
					transform.parent.FindChild("Static").GetComponent<AudioSource>().clip = vid03Sound;
				}

				if(PlayerPrefs.GetInt("Level") == 7)
				{
					transform.parent.FindChild("Static").transform.gameObject.GetComponent<Renderer>().material = tvOn04;
					transform.parent.FindChild("Static").GetComponent<AudioSource>().clip = vid04Sound;
				}

				transform.parent.FindChild("Static").GetComponent<AudioSource>().mute = false;
				// Play is called only when the source is stopped, such as after the pause in
				// Start, so a muted clip resumes where it had got to.
				if(!transform.parent.FindChild("Static").GetComponent<AudioSource>().isPlaying && !videoComplete)
				{
					transform.parent.FindChild("Static").GetComponent<AudioSource>().Play();
				}
				// The light is disabled in this branch, so the toggle turns it on.
				transform.parent.FindChild("Static").FindChild("Spotlight").GetComponent<Light>().enabled = !transform.parent.FindChild("Static").FindChild("Spotlight").GetComponent<Light>().enabled;
			}
			else
				//It crackles, pops, shakes and turns off (bcs if you keep switching it on/off it isn't scary)
				{
				// The static audio stays muted from the previous switch-off, because this branch
				// runs only while the light is off.
				AudioSource.PlayClipAtPoint(tvPopSound, transform.position);
				Camera.main.GetComponent<Shake>().shakeAmount = 0.08f;
				Camera.main.GetComponent<Shake>().shake = 0.2f;
				CameraFade2.StartAlphaFade(Color.white, true, 0.5f, 0);

				transform.parent.FindChild("Static").FindChild("Spotlight").GetComponent<Light>().enabled = false;
				transform.parent.FindChild("Static").transform.gameObject.GetComponent<Renderer>().material = tvCracked;
				// With its BoxCollider disabled, this object no longer takes collider hits, and
				// the cracked material and dark light stay as they are.
				transform.GetComponent<BoxCollider>().enabled = false;
				transform.GetComponent<ParticleSystem>().Play();
			}
		}
	}
}
