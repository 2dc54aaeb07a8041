/*
 * Plays random cough clips at this object's position every 20 to 60 seconds, only in certain scene
 * and saved-level combinations. No clip repeats until every clip has played once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Coughing : MonoBehaviour
{
    public List<AudioClip> allSounds;
    public List<AudioClip> playedSounds;
    protected int selectedSound;
    protected int intSound;

    void Start()
    {
        // Because && binds tighter than ||, this means Main at level 7, or Dungeon at level 4 or
        // 5.
        if (Application.loadedLevelName == "Main" && PlayerPrefs.GetInt("Level") == 7 || Application.loadedLevelName == "Dungeon" && (PlayerPrefs.GetInt("Level") == 4 || PlayerPrefs.GetInt("Level") == 5))
        {
            StartCoroutine(StartCoughing());
        }
    }

    IEnumerator StartCoughing()
    {
        while (!Camera.main.transform.GetComponentInParent<Health>().dead)
        {
            yield return new WaitForSeconds(Random.Range(20f, 60f));

            if (allSounds.Count > 0)
            {
                selectedSound = Random.Range(0, allSounds.Count);
                // Moving the pick out of allSounds prevents repeats. intSound counts the moves
                // since the last refill, so it indexes the clip just added.
                playedSounds.Add(allSounds[selectedSound]);
                allSounds.RemoveAt(selectedSound);
                AudioSource.PlayClipAtPoint(playedSounds[intSound], transform.position);
                intSound++;
            }

            // Once the pool is drained, the played clips become the new pool.
            if (allSounds.Count == 0)
            {
                intSound = 0;
                allSounds = new List<AudioClip>(playedSounds);
                playedSounds.Clear();
            }
        }
    }
}
