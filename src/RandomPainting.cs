/*
 * Gives a painting a random tilt once when it wakes, then every frame either scrolls a blood
 * detail texture over the painting named Crying Painting or, in the Main scene, clears that detail
 * texture on any other painting.
 */
using System;
using UnityEngine;

public class RandomPainting : MonoBehaviour
{
	private void Awake()
	{
		base.transform.eulerAngles = new Vector3(base.transform.eulerAngles.x, base.transform.eulerAngles.y, UnityEngine.Random.Range(-20f, 20f));
	}

	private void LateUpdate()
	{
		if (base.transform.name == "Crying Painting")
		{
			base.transform.FindChild("Mesh").FindChild("Frame").FindChild("Painting01").GetComponent<Renderer>().material.SetTexture("_DetailAlbedoMap", this.cryingPaintingBlood);
			// The offset grows with time, for example 0.5 after 40 seconds, so the overlay keeps
			// sliding.
			base.transform.FindChild("Mesh").FindChild("Frame").FindChild("Painting01").GetComponent<Renderer>().material.SetTextureOffset("_DetailAlbedoMap", new Vector2(0f, Time.time / 80f));
		}
		if (base.transform.name != "Crying Painting" && Application.loadedLevelName == "Main")
		{
			base.transform.FindChild("Mesh").FindChild("Frame").FindChild("Painting01").GetComponent<Renderer>().material.SetTexture("_DetailAlbedoMap", null);
		}
	}

	public Texture2D cryingPainting;

	public Texture2D cryingPaintingBlood;
}
