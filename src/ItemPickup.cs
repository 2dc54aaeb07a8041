/*
 * Makes a collectable item react to the player. Its mesh is shown when it is near and visible, and
 * it is marked collectable within 1.1 units, subject to drawer, chest and candle-limit rules. It
 * is then pulled toward the camera and consumed within 0.5 units. Consuming an item updates the
 * static Inventory counters and may queue text on the Game Manager's QueryDisplay or TextDisplay.
 * Behavior is chosen by the object's own name, which ItemSpawner sets for spawned candles and
 * notes, and by the names of its parents. Hellmode skulls skip the visibility rules and destroy
 * themselves after a timer.
 */
using System;
using UnityEngine;
using System.Collections;

public class ItemPickup : MonoBehaviour 
{
	/// <summary>
	/// Distance to the main camera, recomputed on each physics step before the item moves.
	/// </summary>
	protected float dist;
	protected bool collectable;
	public AudioClip pickupSound;
	public bool showText;
	/// <summary>
	/// Lerp rate per second. With a 0.02 s physics step, 2 × 0.02 closes 4% of the remaining gap on
	/// each step.
	/// </summary>
	protected float speed = 2f, showTextTimer;
	
	protected GameObject GameManager;
	
	/// <summary>
	/// Set from outside; pulls in candles and notes whether or not they are collectable, and
	/// without the candle limit.
	/// </summary>
	public bool pickupTrigger;
	
	void Start()
	{
		GameManager = GameObject.Find("Game Manager");
		
		// Only objects named exactly SkullHellmode or SkullGoldHellmode start a lifetime timer.
		if(name == "SkullHellmode") StartCoroutine(SkullTimer());
		if(name == "SkullGoldHellmode") StartCoroutine(SkullGoldTimer());
	}
	
	void FixedUpdate ()
	{
		Transform targetOrientation = Camera.main.transform;
		dist = Vector3.Distance(transform.position, targetOrientation.position);
		
		// Skulls are excluded here and handled in the else branch, which ignores visibility.
		if(transform.FindChild("Mesh").GetComponent<Renderer>().IsVisibleFrom(Camera.main) && name != "SkullHellmode" && name != "SkullGoldHellmode")
		{
			if(dist < 20)
			{
				// Items in a drawer appear only while that drawer is open. The drawer is the
				// item's grandparent, and its Draw component is looked up from the parent upward.
				if(
					(transform.parent.transform.parent.name == "Draw1" && transform.parent.GetComponentInParent<Draw>().draw1Open) || 
					(transform.parent.transform.parent.name == "Draw2" && transform.parent.GetComponentInParent<Draw>().draw2Open) || 
					(transform.parent.transform.parent.name == "Draw3" && transform.parent.GetComponentInParent<Draw>().draw3Open)
				)
				{
					transform.FindChild("Mesh").GetComponent<Renderer>().enabled = true;
				}
			}
			
			// Items whose great-grandparent is named Cabinet depend on the drawer check above; all
			// other items appear within 20 units.
			if(dist < 20 && transform.parent.transform.parent.parent.name != "Cabinet")
			{
				transform.FindChild("Mesh").GetComponent<Renderer>().enabled = true;
			}
			
			// Chest and drawer items need their container open as well as being within 1.1 units;
			// drawer items also get their Collider enabled here.
			if(transform.parent.transform.parent.name == "Chest" || transform.parent.transform.parent.name == "Draw1" || transform.parent.transform.parent.name == "Draw2" || transform.parent.transform.parent.name == "Draw3")
			{
				if(transform.parent.transform.parent.name == "Chest" && dist < 1.1f && transform.parent.GetComponentInParent<Chest>().open)
				{
					// Candles are collectable only while fewer than 6 are held, and the artifact
					// is collectable in any case. && binds tighter than ||, so the candle limit
					// never applies to the artifact.
					if(name == "Candle Item"  && Inventory.candles < 6 || name == "Artifact Item") 
					{
						collectable = true;
					}
					
					else
					{ 
						collectable = false;
						// At the limit the warning is queued only when QueryDisplay has showText
						// set and its timer has run out. Setting the timer to 10 then blocks
						// repeats for 10 seconds.
						if(name == "Candle Item" && Inventory.candles >= 6 && GameManager.GetComponent<QueryDisplay>().showTextTimer <= 0 && GameManager.GetComponent<QueryDisplay>().showText) 
						{
							GameManager.GetComponent<QueryDisplay>().showTextTimer = 10;
							GameManager.GetComponent<QueryDisplay>().foundNotes.Add("I can only carry 6 candles");
						}
					}
				}

				if(transform.parent.transform.parent.name == "Draw1" && dist < 1.1f && transform.parent.GetComponentInParent<Draw>().draw1Open)
				{
					if(name == "Candle Item" && Inventory.candles < 6 || name == "Artifact Item") 
					{
						collectable = true;
						GetComponent<Collider>().enabled = true;
					}
					
					else 
					{
						collectable = false;
						if(name == "Candle Item" && Inventory.candles >= 6 && GameManager.GetComponent<QueryDisplay>().showTextTimer <= 0 && GameManager.GetComponent<QueryDisplay>().showText) 
						{
							GameManager.GetComponent<QueryDisplay>().showTextTimer = 10;
							GameManager.GetComponent<QueryDisplay>().foundNotes.Add("I can only carry 6 candles");
						}
					}
				}
				
				if(transform.parent.transform.parent.name == "Draw2" && dist < 1.1f && transform.parent.GetComponentInParent<Draw>().draw2Open)
				{
					if(name == "Candle Item" && Inventory.candles < 6 || name == "Artifact Item") 
					{
						collectable = true;
						GetComponent<Collider>().enabled = true;
					}
					
					else
					{ 
						collectable = false;
						if(name == "Candle Item" && Inventory.candles >= 6 && GameManager.GetComponent<QueryDisplay>().showTextTimer <= 0 && GameManager.GetComponent<QueryDisplay>().showText) 
						{
							GameManager.GetComponent<QueryDisplay>().showTextTimer = 10;
							GameManager.GetComponent<QueryDisplay>().foundNotes.Add("I can only carry 6 candles");
						}
					}
				}
				
				if(transform.parent.transform.parent.name == "Draw3" && dist < 1.1f && transform.parent.GetComponentInParent<Draw>().draw3Open)
				{
					if(name == "Candle Item" && Inventory.candles < 6 || name == "Artifact Item") 
					{
						collectable = true;
						GetComponent<Collider>().enabled = true;
					}
					
					else
					{ 
						collectable = false;
						if(name == "Candle Item" && Inventory.candles >= 6 && GameManager.GetComponent<QueryDisplay>().showTextTimer <= 0 && GameManager.GetComponent<QueryDisplay>().showText) 
						{
							GameManager.GetComponent<QueryDisplay>().showTextTimer = 10;
							GameManager.GetComponent<QueryDisplay>().foundNotes.Add("I can only carry 6 candles");
						}
					}
				}
			}
		
			else
			{
				// Loose items, with no chest or drawer as grandparent, only need to be within 1.1
				// units.
				if(dist < 1.1f)
				{
					if(name == "Candle Item" && Inventory.candles < 6 || name == "Artifact Item" || name == "SkullHellmode" || name == "SkullGoldHellmode") 
					{
						collectable = true;
					}
					
					else
					{ 
						collectable = false;
						if(name == "Candle Item" && Inventory.candles >= 6 && GameManager.GetComponent<QueryDisplay>().showTextTimer <= 0 && GameManager.GetComponent<QueryDisplay>().showText) 
						{
							GameManager.GetComponent<QueryDisplay>().showTextTimer = 10;
							GameManager.GetComponent<QueryDisplay>().foundNotes.Add("I can only carry 6 candles");
						}
					}
				}
			}
		}
		
		else
		{
			// Out of view, non-skull items hide their mesh and stop being collectable, while
			// skulls stay collectable within 1.1 units whether seen or not.
			if(name != "SkullHellmode" && name != "SkullGoldHellmode") transform.FindChild("Mesh").GetComponent<Renderer>().enabled = false;
			
			if(name == "SkullHellmode" || name == "SkullGoldHellmode")
			{
				if(dist < 1.1f) collectable = true;
				else collectable = false;
			}
			
			else 
			{
				collectable = false;
			}
		}
		
		if(collectable)
		{
			if(this.name == "Candle Item" || this.name == "Artifact Item" || this.name == "SkullHellmode" || this.name == "SkullGoldHellmode")
			{
				// Aims 0.2 units below the camera; the random angle offsets make the item tumble
				// as it flies in.
				transform.position = Vector3.Lerp(transform.position, new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y - 0.2f, Camera.main.transform.position.z), speed * Time.deltaTime);
				transform.localEulerAngles = Vector3.Lerp(transform.localEulerAngles, new Vector3(transform.localEulerAngles.x + UnityEngine.Random.Range(50f,150f), transform.localEulerAngles.y + UnityEngine.Random.Range(50f,150f), transform.localEulerAngles.z + UnityEngine.Random.Range(0f,50f)), speed * Time.deltaTime);
				
				// dist was measured before this step's move, so the item is consumed on the first
				// step that starts within 0.5 units.
				if(dist <= 0.5f) 
				{
					AudioSource.PlayClipAtPoint(pickupSound, transform.position);
					
					if(this.name == "Candle Item") 
					{
						Inventory.candles++;
						GameStats.TotalCandlesFound();
						
						// The tutorial2 flag in PlayerPrefs makes this hint appear only once,
						// across sessions.
						if(PlayerPrefs.GetInt("tutorial2") == 0)
						{
							GameManager.GetComponent<TextDisplay>().foundNotes.Add("Press TOP-LEFT to Use Candle");
							PlayerPrefs.SetInt("tutorial2", 1);
						}
					}
					
					if(this.name == "Artifact Item") 
					{
						Inventory.artifact++;
						// From level 2 up, caps maryRespawnTime minus marySpawnTimer at 30. With
						// 120 and 50 the gap is 70, so the timer becomes 90 and the gap becomes
						// 30. A gap under 30 is left alone.
						if(GameObject.Find("Spawner").GetComponent<Spawner>().maryRespawnTime - GameObject.Find("Spawner").GetComponent<Spawner>().marySpawnTimer >= 30 && PlayerPrefs.GetInt("Level") >= 2)
						{
							GameObject.Find("Spawner").GetComponent<Spawner>().marySpawnTimer = GameObject.Find("Spawner").GetComponent<Spawner>().maryRespawnTime - 30;
						}
					}
					
					if(this.name == "SkullHellmode") Inventory.skulls++;
					if(this.name == "SkullGoldHellmode") 
					{
						// A gold skull counts as three skulls, which can step past a multiple of
						// five in Inventory's level-up check.
						Inventory.skulls++;
						Inventory.skulls++;
						Inventory.skulls++;
					}
					Destroy(this.gameObject);
					// Returning skips the pickupTrigger blocks below once the object is queued for
					// destruction.
					return;
				}
			}
		}
		
		// Externally triggered candles ignore the 6-candle limit and the collectable checks.
		if(pickupTrigger && name == "Candle Item")
		{
			transform.position = Vector3.Lerp(transform.position, new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y - 0.2f, Camera.main.transform.position.z), speed * Time.deltaTime);
			transform.localEulerAngles = Vector3.Lerp(transform.localEulerAngles, new Vector3(transform.localEulerAngles.x + UnityEngine.Random.Range(50f,150f), transform.localEulerAngles.y + UnityEngine.Random.Range(50f,150f), transform.localEulerAngles.z + UnityEngine.Random.Range(0f,50f)), speed * Time.deltaTime);
			
			if(dist <= 0.5f) 
			{
				AudioSource.PlayClipAtPoint(pickupSound, transform.position);
				Inventory.candles++;
				GameStats.TotalCandlesFound();
				
				if(PlayerPrefs.GetInt("tutorial2") == 0)
				{
					GameManager.GetComponent<TextDisplay>().foundNotes.Add("Press TOP-LEFT to Use Candle");
					PlayerPrefs.SetInt("tutorial2", 1);
				}
			
				Destroy(this.gameObject);
			}
		}
		
		// Notes pulled in this way play the sound and vanish without changing any counter.
		if(pickupTrigger && name == "Note Item")
		{
			transform.position = Vector3.Lerp(transform.position, new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y - 0.2f, Camera.main.transform.position.z), speed * Time.deltaTime);
			transform.localEulerAngles = Vector3.Lerp(transform.localEulerAngles, new Vector3(transform.localEulerAngles.x + UnityEngine.Random.Range(50f,150f), transform.localEulerAngles.y + UnityEngine.Random.Range(50f,150f), transform.localEulerAngles.z + UnityEngine.Random.Range(0f,50f)), speed * Time.deltaTime);
			
			if(dist <= 0.5f) 
			{
				AudioSource.PlayClipAtPoint(pickupSound, transform.position);
				Destroy(this.gameObject);
			}
		}
	}
	
	/// <summary>
	/// A normal skull lasts 15 seconds, then turns red and blinks its light off and on every 0.5 s
	/// for 2.5 s before destroying itself, 17.5 s in all. Collecting it first destroys the object
	/// and ends the coroutine.
	/// </summary>
	IEnumerator SkullTimer()
	{
		yield return new WaitForSeconds(15);
		transform.FindChild("Mesh").FindChild("Point light").GetComponent<Light>().color = Color.red;
		transform.FindChild("Mesh").GetComponent<Renderer>().material.color = Color.red;
		yield return new WaitForSeconds(0.5f);
		transform.FindChild("Mesh").FindChild("Point light").GetComponent<Light>().enabled = false;
		yield return new WaitForSeconds(0.5f);
		transform.FindChild("Mesh").FindChild("Point light").GetComponent<Light>().enabled = true;
		yield return new WaitForSeconds(0.5f);
		transform.FindChild("Mesh").FindChild("Point light").GetComponent<Light>().enabled = false;
		yield return new WaitForSeconds(0.5f);
		transform.FindChild("Mesh").FindChild("Point light").GetComponent<Light>().enabled = true;
		yield return new WaitForSeconds(0.5f);
		transform.FindChild("Mesh").FindChild("Point light").GetComponent<Light>().enabled = false;
		Destroy(this.gameObject);
	}
	
	/// <summary>
	/// A gold skull follows the same pattern after 5 seconds, also turning its 02 and 03 child
	/// meshes red, and is gone at 7.5 s.
	/// </summary>
	IEnumerator SkullGoldTimer()
	{
		yield return new WaitForSeconds(5);
		transform.FindChild("Mesh").FindChild("Point light").GetComponent<Light>().color = Color.red;
		transform.FindChild("Mesh").GetComponent<Renderer>().material.color = Color.red;
		transform.FindChild("Mesh").FindChild("02").GetComponent<Renderer>().material.color = Color.red;
		transform.FindChild("Mesh").FindChild("03").GetComponent<Renderer>().material.color = Color.red;
		yield return new WaitForSeconds(0.5f);
		transform.FindChild("Mesh").FindChild("Point light").GetComponent<Light>().enabled = false;
		yield return new WaitForSeconds(0.5f);
		transform.FindChild("Mesh").FindChild("Point light").GetComponent<Light>().enabled = true;
		yield return new WaitForSeconds(0.5f);
		transform.FindChild("Mesh").FindChild("Point light").GetComponent<Light>().enabled = false;
		yield return new WaitForSeconds(0.5f);
		transform.FindChild("Mesh").FindChild("Point light").GetComponent<Light>().enabled = true;
		yield return new WaitForSeconds(0.5f);
		transform.FindChild("Mesh").FindChild("Point light").GetComponent<Light>().enabled = false;
		Destroy(this.gameObject);
	}
}
