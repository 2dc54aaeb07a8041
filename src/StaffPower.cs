/*
 * Holds a public power flag and lights-out clip; no behaviour.
 */
using UnityEngine;

public class StaffPower : MonoBehaviour 
{
	public bool powerOn;
	public AudioClip lightsOut;
}
