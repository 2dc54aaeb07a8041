/*
 * Plays a rare steam burst near the player: a per-object timer arms it, then visibility, distance,
 * line-of-sight and player-state checks gate a 1-in-100 roll that plays particles and sound and
 * triggers a heart shock.
 */
using UnityEngine;

public class Steam : MonoBehaviour 
{
	protected float dist;
	protected float timer;
	protected bool steamOn;
	protected float RandomSteamEvent;
	protected RaycastHit hit;
	public LayerMask myLayerMask;
	
	void Update () 
	{
		if(!steamOn)
		{
			timer += 1 * Time.deltaTime;
		}
		// The threshold is redrawn each frame within 120 to 180 seconds; once the timer stops at,
		// say, 125, only frames drawing 125 or less pass.
		if(timer >= Random.Range(120f, 180f))
		{
			steamOn = true;
			if(GetComponent<Renderer>().IsVisibleFrom(Camera.main))
			{
				dist = Vector3.Distance(transform.position, Camera.main.transform.position);
				if(dist > 1 && dist < 3 && !RandomSteamTimer.RandomSteamBool)
				{
					if(Physics.Linecast(transform.position, Camera.main.transform.position, out hit, myLayerMask))
					{
						// && binds before ||, so ThePlayer always passes and ThePlayer02 only in
						// the End scene.
						if(hit.collider.gameObject.name == "ThePlayer" || hit.collider.gameObject.name == "ThePlayer02" && Application.loadedLevelName == "End")
						{
							if(GetComponent<Renderer>().IsVisibleFrom(Camera.main) && Camera.main.transform.GetComponentInParent<FPSWalkerEnhanced>().speed <= 1f && !MapCam.theMap && !NewspaperCam.theNewspaper && !NoteCam.theNote)
							{
								// Integer Range(0,100) gives 0 to 99, so each frame that passes
								// every check has a 1-in-100 chance.
								RandomSteamEvent = Mathf.Abs(Random.Range(0,100));
								if(RandomSteamEvent == 1)
								{
									// The shared static flag stops every Steam instance from
									// firing while it stays set.
									RandomSteamTimer.RandomSteamBool = true;
									transform.FindChild("Steam").GetComponent<ParticleSystem>().Play();
									GetComponent<AudioSource>().Play();
									HeartRate.heartShock = true;
									timer = 0;
									steamOn = false;
								}
							}
						}
					}
				}
			}
		}
	}
}
