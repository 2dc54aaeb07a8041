/*
 * In the Dungeon scene for saved levels 1 to 5, plays a dust-fall sound and particle burst at
 * random intervals, using every clip once before any repeats.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Dust : MonoBehaviour {

	public List<AudioClip> allSounds;
	public List<AudioClip> playedSounds;
	protected int selectedSound;
	protected int intSound;
	// Use this for initialization
	void Start () 
	{
		if(PlayerPrefs.GetInt("Level") == 1 
			|| PlayerPrefs.GetInt("Level") == 2
			|| PlayerPrefs.GetInt("Level") == 3
			|| PlayerPrefs.GetInt("Level") == 4
			|| PlayerPrefs.GetInt("Level") == 5) 
		{
			if(Application.loadedLevelName == "Dungeon") 
			{
				StartCoroutine(DustFall());
			}
		}
	}

	/// <summary>
	/// allSounds holds clips not yet played this cycle and playedSounds those already played.
	/// intSound counts this cycle's plays, so when playedSounds starts empty,
	/// playedSounds[intSound] is the clip just moved. For example, with 3 clips, the third play
	/// empties allSounds, and the lists then refill and intSound resets.
	/// </summary>
	IEnumerator DustFall() 
	{
		while(true)
		{
			// The float overload gives a wait anywhere from 60 to 180 seconds.
			yield return new WaitForSeconds(Random.Range(60.0f, 180.0f));
			
			if(allSounds.Count > 0) 
			{
				selectedSound = Random.Range(0, allSounds.Count);
				playedSounds.Add(allSounds[selectedSound]);
				allSounds.RemoveAt(selectedSound);
				
				AudioSource.PlayClipAtPoint(playedSounds[intSound], transform.position);	
				
				intSound++;
				GetComponent<ParticleSystem>().Play();
			}
			
			if(allSounds.Count == 0) 
			{
				intSound = 0;
				allSounds = new List<AudioClip>(playedSounds);
				playedSounds.Clear();
			}
			
		}
	}
	

}
