using UnityEngine;

/// <summary>
/// Brings Mary back at the spawner each time her timer reaches maryRespawnTime, and makes the ghost
/// there when a chest releases it.
/// </summary>
public class Spawner : MonoBehaviour {

	public GameObject maryPrefab;
	public GameObject ghostPrefab;
	public float maryRespawnTime = 120f;
	public float marySpawnTimer;

	void Update () {
		marySpawnTimer += Time.deltaTime;
		if(marySpawnTimer >= maryRespawnTime){
			marySpawnTimer = 0;
			// Named as the scene's Mary, so Door can find her
			Instantiate(maryPrefab, transform.position, transform.rotation).name = "Mary";
		}
	}

	public void SpawnGhost () {
		Instantiate(ghostPrefab, transform.position, transform.rotation);
	}
}
