using UnityEngine;

public class Shake : MonoBehaviour 
{
	public Transform camTransform;

	// How long the object should shake for.
	public float shake = 0f;

	// Amplitude of the shake. A larger value shakes the camera harder.
	public float shakeAmount = 0.05f;
	public float decreaseFactor = 1.0f;

	Vector3 originalPos;

	void Awake()
	{
		if (camTransform == null)
		{
			camTransform = GetComponent(typeof(Transform)) as Transform;
		}
	}

	/// <summary>
	/// The rest position is captured on enable, so the camera returns to where it was when this
	/// component was enabled.
	/// </summary>
	void OnEnable()
	{
		originalPos = camTransform.localPosition;
	}

	void Update()
	{
		// shake counts down in seconds scaled by decreaseFactor, so shake 0.5 with factor 1 lasts
		// half a second. The camera Animation is paused meanwhile so it does not overwrite the
		// offset.
		if (shake > 0)
		{
			Camera.main.GetComponent<Animation>().enabled = false;
			camTransform.localPosition = originalPos + (Random.insideUnitSphere * shakeAmount);

			shake -= Time.deltaTime * decreaseFactor;
		}
		else
		{
			Camera.main.GetComponent<Animation>().enabled = true;
			shake = 0f;
			camTransform.localPosition = originalPos;
		}
	}

}
