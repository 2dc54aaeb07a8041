/*
 * Plays the scene's ambience on this object's AudioSource, picking a clip from the saved Level
 * number and the loaded scene, and fades volumes every frame. Other code steers the fades through
 * the three static flags, which Awake resets so each scene starts with the music fading in. The
 * global listener volume starts at zero in Awake and rises in Update unless volDown is set.
 */
using UnityEngine;

public class MusicControl : MonoBehaviour 
{
	public static
	bool musicDown;

	public static
	bool musicUp;
	
	public static
	bool volDown;
	
	public AudioClip horrorAmbience;
	public AudioClip hallwayAmbience;
	public AudioClip level04Ambience;
	public AudioClip level06Ambience;
	public AudioClip level07Ambience;
	public AudioClip undergroundTunnelAmbience;
	
	protected
	void Awake () 
	{
		AudioListener.volume = 0;
		GetComponent<AudioSource>().Play();
		musicDown = false;
		musicUp = true;
		volDown = false;
	}	
	
	protected
	void Start () 
	{
		// Levels 1 to 7 use the hallway clip in Main, the Dungeon branches below split that same
		// range by level, and level 8 is matched only in the End scene.
		if(PlayerPrefs.GetInt("Level") == 1 || PlayerPrefs.GetInt("Level") == 2 || PlayerPrefs.GetInt("Level") == 3 || PlayerPrefs.GetInt("Level") == 4 || PlayerPrefs.GetInt("Level") == 5 || PlayerPrefs.GetInt("Level") == 6 || PlayerPrefs.GetInt("Level") == 7)
		{
			if(Application.loadedLevelName == "Main")
			{
				transform.GetComponent<AudioSource>().clip = hallwayAmbience;
				transform.GetComponent<AudioSource>().Stop();
			}
		}
		
		if(PlayerPrefs.GetInt("Level") == 1 || PlayerPrefs.GetInt("Level") == 2 || PlayerPrefs.GetInt("Level") == 3)
		{
			if(Application.loadedLevelName == "Dungeon")
			{
				transform.GetComponent<AudioSource>().clip = horrorAmbience;
				transform.GetComponent<AudioSource>().Stop();
			}
		}
		
		if(PlayerPrefs.GetInt("Level") == 4 || PlayerPrefs.GetInt("Level") == 5)
		{
			if(Application.loadedLevelName == "Dungeon")
			{
				transform.GetComponent<AudioSource>().clip = level04Ambience;
				transform.GetComponent<AudioSource>().Stop();
			}
		}
		
		if(PlayerPrefs.GetInt("Level") == 6)
		{
			if(Application.loadedLevelName == "Dungeon")
			{
				transform.GetComponent<AudioSource>().clip = level06Ambience;
				transform.GetComponent<AudioSource>().Stop();
			}
		}
		
		if(PlayerPrefs.GetInt("Level") == 7)
		{
			if(Application.loadedLevelName == "Dungeon")
			{
				transform.GetComponent<AudioSource>().clip = level07Ambience;
				transform.GetComponent<AudioSource>().Stop();
			}
		}
		
		if(PlayerPrefs.GetInt("Level") == 8)
		{
			if(Application.loadedLevelName == "End")
			{
				transform.GetComponent<AudioSource>().clip = undergroundTunnelAmbience;
				transform.GetComponent<AudioSource>().Stop();
			}
		}
		
		// Play runs even when no branch matched, so the clip already set on the source is used for
		// any other level and scene pair.
		transform.GetComponent<AudioSource>().Play();
	}	
	
	protected
	void Update () 
	{
		if(musicDown && GetComponent<AudioSource>().volume > 0)
		{
			GetComponent<AudioSource>().volume -= 0.003f;
		}
		if(musicUp && GetComponent<AudioSource>().volume < 1)
		{
			GetComponent<AudioSource>().volume += 0.003f;
		}
		// volDown wins: the listener fades out by 0.01 per frame, otherwise it rises. In Main the
		// rise is scaled by frame time, 0.01 per second, so from zero it takes about 100 seconds
		// to reach 1, while other scenes need about 100 frames.
		if(volDown && AudioListener.volume > 0)
		{
			AudioListener.volume -= 0.01f;
		}
		else if(!volDown && AudioListener.volume <= 1)
		{
			if(Application.loadedLevelName == "Main")
			{
				AudioListener.volume += 0.01f * Time.deltaTime;
			}
			else
			{
				AudioListener.volume += 0.01f;
			}
		}
	}
}
