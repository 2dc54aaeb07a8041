/*
 * Spawns one random object at this point on Start and parents it here, choosing between itemList
 * and lootList by the randomItem roll. Loot clones named Candle or Paper are renamed Candle Item
 * or Note Item, the names ItemPickup checks for. Each spawned object gets a random yaw.
 */
using UnityEngine;

public class ItemSpawner : MonoBehaviour
{
	public GameObject[] itemList;
	public GameObject[] lootList;
	
	protected int randomItem;
	
	void Start ()
	{
		randomItem = Random.Range(0, itemList.Length);
		
		if(transform.parent.name == "Chest")
		{
			// Under a chest with 4 items, randomItem is 0–3, so 2 or 3 spawns from itemList and 0
			// or 1 spawns loot. The object itself comes from a fresh roll.
			if(randomItem > 1)
			{
				GameObject item = (GameObject)Instantiate(itemList[Random.Range(0, itemList.Length)], transform.position, transform.rotation);
				// Parenting here makes the chest the spawned object's grandparent, which
				// ItemPickup looks up by name.
				item.transform.parent = transform;
				
				if(item.name == "LootBag(Clone)")
				{
					// LootBag clones are also turned 90 degrees about z.
					item.transform.eulerAngles = new Vector3(item.transform.eulerAngles.x, Random.Range(-30f,-180f), 90);
				}
				
				else
				{
					item.transform.eulerAngles = new Vector3(item.transform.eulerAngles.x, Random.Range(-30f,-180f), item.transform.eulerAngles.z);
				}
			}
			
			else
			{
				GameObject loot = (GameObject)Instantiate(lootList[Random.Range(0, lootList.Length)], transform.position, transform.rotation);
				if(loot.name == "Candle(Clone)")
				{
					loot.name = "Candle Item";
				}
				if(loot.name == "Paper(Clone)")
				{
					loot.name = "Note Item";
				}
				loot.transform.parent = transform;
				loot.transform.eulerAngles = new Vector3(loot.transform.eulerAngles.x, Random.Range(-30f,-180f), loot.transform.eulerAngles.z);
				
			}
		}
		
		else
		{
			// Elsewhere only a roll of 0 gives loot, which is 1 in 4 with 4 items, and level 9
			// always spawns from itemList.
			if(randomItem > 0 || PlayerPrefs.GetInt("Level") == 9)
			{
				GameObject item = (GameObject)Instantiate(itemList[Random.Range(0, itemList.Length)], transform.position, transform.rotation);
				item.transform.parent = transform;
				
				if(item.name == "LootBag(Clone)")
				{
					item.transform.eulerAngles = new Vector3(item.transform.eulerAngles.x, Random.Range(-30f,-180f), 90);
				}
				
				else
				{
					item.transform.eulerAngles = new Vector3(item.transform.eulerAngles.x, Random.Range(-30f,-180f), item.transform.eulerAngles.z);
				}
			}
			
			else
			{
				GameObject loot = (GameObject)Instantiate(lootList[Random.Range(0, lootList.Length)], transform.position, transform.rotation);
				if(loot.name == "Candle(Clone)")
				{
					loot.name = "Candle Item";
				}
				if(loot.name == "Paper(Clone)")
				{
					loot.name = "Note Item";
				}
				loot.transform.parent = transform;
				loot.transform.eulerAngles = new Vector3(loot.transform.eulerAngles.x, Random.Range(-30f,-180f), loot.transform.eulerAngles.z);
				
			}
		}
	}
}
