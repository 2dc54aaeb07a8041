using System;
using UnityEngine;

public class RandomPicture : MonoBehaviour
{
	private void Awake()
	{
		// The int Range excludes its max, so this picks 1 to childCount; with no children it is
		// always 1.
		this.randomPicture = UnityEngine.Random.Range(1, base.transform.childCount + 1);
		foreach (object obj in base.transform)
		{
			Transform transform = (Transform)obj;
			// Counting from 1 matches the pick, so exactly one child stays active.
			this.pictureNumber++;
			if (this.pictureNumber == this.randomPicture)
			{
				transform.gameObject.SetActive(true);
			}
			else
			{
				transform.gameObject.SetActive(false);
			}
		}
	}

	private int pictureNumber;

	private int randomPicture;

	public bool bigPainting;
}
