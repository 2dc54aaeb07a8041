/*
 * Toggles three separately animated drawers on one object. Each drawer has its own open flag and
 * plays onSound or offSound at the object's position. Opening any drawer on a chest marked
 * artifactChest, while Inventory.artifact is still 0, switches on the point light under the
 * scene's Artifact Item mesh.
 */
using UnityEngine;

public class Draw : MonoBehaviour 
{
	public AudioClip onSound;
	public AudioClip offSound;
	
	public bool draw1Open;
	public bool draw2Open;
	public bool draw3Open;
	
	public bool artifactChest;
	
	/// <summary>
	/// The flag flips in both branches, so calls alternate between draw1-open and draw1-close.
	/// draw2Toggle and draw3Toggle repeat this with their own flag and clips.
	/// </summary>
	public void draw1Toggle() 
	{
		if(draw1Open == true) 
		{
			AudioSource.PlayClipAtPoint(offSound, transform.position);
			draw1Open = !draw1Open;
			GetComponent<Animation>().Play("draw1-close");
		}
		else 
		{
			AudioSource.PlayClipAtPoint(onSound, transform.position);
			draw1Open = !draw1Open;
			GetComponent<Animation>().Play("draw1-open");	
			
			// Needs objects named Artifact Item, Mesh and Point light in that hierarchy. Closing
			// the drawer does not switch the light back off.
			if(artifactChest == true && Inventory.artifact == 0) 
			{			
				GameObject.Find("Artifact Item").transform.FindChild("Mesh").FindChild("Point light").GetComponent<Light>().enabled = true;
			}			
		}
	}
	
	public void draw2Toggle() 
	{
		if(draw2Open == true) 
		{
			AudioSource.PlayClipAtPoint(offSound, transform.position);
			draw2Open = !draw2Open;
			GetComponent<Animation>().Play("draw2-close");
		}
		else 
		{
			AudioSource.PlayClipAtPoint(onSound, transform.position);
			draw2Open = !draw2Open;
			GetComponent<Animation>().Play("draw2-open");	
			
			if(artifactChest == true && Inventory.artifact == 0) 
			{			
				GameObject.Find("Artifact Item").transform.FindChild("Mesh").FindChild("Point light").GetComponent<Light>().enabled = true;
			}			
		}
	}
	
	public void draw3Toggle() 
	{
		if(draw3Open == true) 
		{
			AudioSource.PlayClipAtPoint(offSound, transform.position);
			draw3Open = !draw3Open;
			GetComponent<Animation>().Play("draw3-close");
		}
		else 
		{
			AudioSource.PlayClipAtPoint(onSound, transform.position);
			draw3Open = !draw3Open;
			GetComponent<Animation>().Play("draw3-open");	
			
			if(artifactChest == true && Inventory.artifact == 0) 
			{			
				GameObject.Find("Artifact Item").transform.FindChild("Mesh").FindChild("Point light").GetComponent<Light>().enabled = true;
			}		
		}
	}
}
