using UnityEngine;

/// <summary>
/// The player's health, on the player body. Every hit comes through Attack or BladeKill; god mode
/// takes no damage, and a dead player takes no more.
/// </summary>
public class Health : MonoBehaviour {

	public bool dead;
	public bool godMode;
	public int health = 100;

	public void Attack (int damage) {
		if(godMode || dead){
			return;
		}
		health -= damage;
		if(health <= 0){
			health = 0;
			dead = true;
		}
	}

	// The crusher's blow
	public void BladeKill (int damage) {
		Attack(damage);
	}
}
