/*
 * Once on waking, shows one randomly chosen child of this object and hides all the others.
 */
using System;
using UnityEngine;

public class RandomPicture : MonoBehaviour
{
	private void Awake()
	{
		// The integer upper bound is exclusive, so this picks 1 to childCount, matching the
		// counter below.
		this.randomPicture = UnityEngine.Random.Range(1, base.transform.childCount + 1);
		foreach (Transform child in base.transform)
		{
			this.pictureNumber++;
			if (this.pictureNumber == this.randomPicture)
			{
				child.gameObject.SetActive(true);
			}
			else
			{
				child.gameObject.SetActive(false);
			}
		}
	}

	private int pictureNumber;

	private int randomPicture;

	public bool bigPainting;
}
