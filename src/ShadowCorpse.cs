/*
 * Drives a chasing enemy that runs at the player along an AIPath while farther than 1.5 units and
 * stops inside that range. Each frame it reads the player's Health and the Candle under the main
 * camera. Up close with the candle unlit it deals damage, and with the candle lit it hides its
 * mesh, sound and particles. If it is seen from under 2 units, it fades the screen to black and
 * deactivates itself.
 */
using UnityEngine;

public class ShadowCorpse : MonoBehaviour {

	public int shadowCorpseAction;
	
	protected Animator anim;
	protected float dist;
	protected bool playOnce;
	protected int hitDamage = 25;
	
	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Distance is measured to the camera's parent, the player body, not to the camera itself.
		dist = Vector3.Distance(transform.position, Camera.main.transform.parent.transform.position);
		
		if(dist <= 1.5f && !Camera.main.transform.GetComponentInParent<Health>().dead)
			{
				shadowCorpseAction = 0;
				transform.GetComponent<CharacterController>().GetComponent<Collider>().enabled = false;
			}
		
		else if(dist > 1.5f && !Camera.main.transform.GetComponentInParent<Health>().dead)
			{
			transform.GetComponent<CharacterController>().GetComponent<Collider>().enabled = true;
			shadowCorpseAction = 1;
			playOnce = false;
			}
		
		// Damage is applied on every frame these conditions hold, not once per contact.
		if(dist <= 1.5f && !Camera.main.transform.GetComponentInParent<Health>().dead && !Camera.main.transform.FindChild("Candle").GetComponent<Candle>().candleLight)
		{
			Camera.main.transform.GetComponentInParent<Health>().Attack(hitDamage);
			
		}
		
		if(!Camera.main.transform.GetComponentInParent<Health>().dead && Camera.main.transform.FindChild("Candle").GetComponent<Candle>().candleLight)
		{
			transform.FindChild("baseMesh").GetComponent<SkinnedMeshRenderer>().enabled = false;
			GetComponent<AudioSource>().mute = true;
			GetComponent<ParticleSystem>().Stop();
		}
		
		else
		{
			transform.FindChild("baseMesh").GetComponent<SkinnedMeshRenderer>().enabled = true;
			GetComponent<AudioSource>().mute = false;
			GetComponent<ParticleSystem>().Play();
		}
		
		if(GetComponent<Renderer>().IsVisibleFrom(Camera.main) && dist < 2.0f)
			{
			CameraFade.StartAlphaFade(Color.black, true, 2, 0);
			gameObject.SetActive(false);

			}
		
		// While the player is dead neither branch above runs, so the last action that was set is
		// kept.
		switch (shadowCorpseAction)
		{
		//IDLE
		case 0:
			GetComponent<AIPath>().canMove = false;
			GetComponent<AIPath>().speed = 0.0f;
			anim.SetFloat("Speed", 0.0f);
			break;
		//RUN
		case 1:
			GetComponent<AIPath>().canMove = true;
			GetComponent<AIPath>().speed = 0.25f;
			anim.SetFloat("Speed", 1.1f);
			break;
		}
		
	}
}
