/*
 * Drives one chest's scripted events: unlock, open, and several scare, damage, ghost-spawn and
 * spike reactions, each a public method that plays its clip at the chest's position. The mimic and
 * mimicOption fields choose the extra effects inside ChestUnlocked and ChestOpen. The scare
 * methods share the main camera's Shake component, the static HeartRate.heartShock flag and the
 * Health on the camera or one of its parents.
 */
using UnityEngine;

public class Chest : MonoBehaviour
{
    public bool open;
    public bool unlocked;
    public bool mimic;
    public int mimicOption;
    public bool playOnce;
    public bool chestShocked;
    public bool artifactChest;
    public AudioClip unlockChestSound;
    public AudioClip openChestSound;
    public AudioClip chestScareSound;
    public AudioClip chestScareSound2;
    public AudioClip chestScareSound3;
    public AudioClip chestScareSound4;
    public AudioClip chestScareSound5;
    public AudioClip chestScareSound6;
    public AudioClip chestSpawnSound;
    protected int hitDamage = 90;
    public float lockCounter;

    void Awake()
    {
        // The int overload of Random.Range excludes its upper bound, so this yields 1 or 2, stored
        // as a float.
        lockCounter = Random.Range(1, 3);
        transform.FindChild("Dial01").gameObject.SetActive(false);
        transform.FindChild("Dial02").gameObject.SetActive(false);
    }

    public void ChestUnlocked()
    {
        AudioSource.PlayClipAtPoint(unlockChestSound, transform.position);
        // Only option 2 mimics have the Knocking child with its nested Echo source, and both are
        // stopped when the lock opens.
        if (mimic && mimicOption == 2)
        {
            transform.FindChild("Knocking").GetComponent<AudioSource>().Stop();
            transform.FindChild("Knocking").transform.FindChild("Echo").GetComponent<AudioSource>().Stop();
        }
    }
    
    public void ChestOpen()
    {
        // With the collider off, raycasts and collisions no longer reach the chest once it is
        // open.
        GetComponent<Collider>().enabled = false;
        AudioSource.PlayClipAtPoint(openChestSound, transform.position);

        // Option 0 plays the second scare clip only when the saved Level is 4 or higher. At Level
        // 3, only the open clip plays.
        if (mimic && mimicOption == 0 && PlayerPrefs.GetInt("Level") >= 4)
        {
            AudioSource.PlayClipAtPoint(chestScareSound2, transform.position);
        }

        if (mimic && mimicOption == 4)
        {
            transform.FindChild("SpikeChest").gameObject.SetActive(false);
        }

        if (artifactChest)
        {
            // The artifact is looked up by scene name, so a missing object or missing Mesh/Point
            // light child throws here.
            GameObject.Find("Artifact Item").transform.FindChild("Mesh").FindChild("Point light").GetComponent<Light>().enabled = true;
        }
    }

    public void ChestScareShock()
    {
        AudioSource.PlayClipAtPoint(chestScareSound4, transform.position);
    }

    public void ChestScare()
    {
        AudioSource.PlayClipAtPoint(chestScareSound, transform.position);

        Camera.main.GetComponent<Shake>().shakeAmount = 0.04f;
        Camera.main.GetComponent<Shake>().shake = 0.2f;
        CameraFade.StartAlphaFade(Color.black, true, 1.5f, 0.0f);

        HeartRate.heartShock = true;
        
        transform.FindChild("Girl Scare").transform.FindChild("Girl").GetComponent<Animator>().speed = 1f;
    }

    public void ChestShock()
    {
        AudioSource.PlayClipAtPoint(chestScareSound4, transform.position);

        Camera.main.GetComponent<Shake>().shakeAmount = 0.04f;
        Camera.main.GetComponent<Shake>().shake = 0.2f;
        CameraFade.StartAlphaFade(Color.black, true, 1.5f, 0.0f);

        HeartRate.heartShock = true;
    }

    public void GirlHide()
    {
        AudioSource.PlayClipAtPoint(chestScareSound3, transform.position);

        // Damage goes to the Health on the camera or one of its parents, so the player rig must
        // hold that component.
        Camera.main.transform.GetComponentInParent<Health>().Attack(hitDamage);
        // The values 0.08 and 0.5 give a stronger and longer shake than the 0.04 and 0.2 used by
        // ChestScare and ChestShock.
        Camera.main.GetComponent<Shake>().shakeAmount = 0.08f;
        Camera.main.GetComponent<Shake>().shake = 0.5f;
    }

    public void GirlShockHide()
    {
        AudioSource.PlayClipAtPoint(chestScareSound5, transform.position);

        Camera.main.transform.GetComponentInParent<Health>().Attack(hitDamage);
        Camera.main.GetComponent<Shake>().shakeAmount = 0.08f;
        Camera.main.GetComponent<Shake>().shake = 0.5f;
    }

    public void SpawnGhostChest()
    {
        AudioSource.PlayClipAtPoint(chestSpawnSound, transform.position);
        GameObject.Find("Spawner").GetComponent<Spawner>().SpawnGhost();

        // Two lines are appended to the Game Manager's foundNotes, and each further call appends
        // them again.
        GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("WHAT HAVE I RELEASED?!");
        GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("I NEED TO GET OUT OF HERE!");
    }

    public void ShockHideChest()
    {
        CameraFade.StartAlphaFade(Color.black, true, 1.5f, 0.0f);

        AudioSource.PlayClipAtPoint(chestScareSound5, transform.position);
        GetComponent<ParticleSystem>().Play();
        Camera.main.GetComponent<Shake>().shakeAmount = 0.08f;
        Camera.main.GetComponent<Shake>().shake = 0.5f;
        GetComponent<Collider>().enabled = false;

        // Every child except one named Dust is deactivated. The chest object itself stays active,
        // so its particle system keeps playing.
        foreach (Transform child in transform)
        {
            if (child.name != "Dust")
                child.gameObject.SetActive(false);
        }
    }

    public void SpikeChest()
    {
        AudioSource.PlayClipAtPoint(chestScareSound6, transform.position);

        Camera.main.transform.GetComponentInParent<Health>().Attack(10);
        Camera.main.GetComponent<Shake>().shakeAmount = 0.08f;
        Camera.main.GetComponent<Shake>().shake = 0.5f;

        GetComponent<Animation>().Play("chest-spike");
    }
}
