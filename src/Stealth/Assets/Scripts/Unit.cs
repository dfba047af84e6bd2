/*
 * Shared state for Player and Enemy. ModifyHealth keeps health within 0 to maxHealth and sets
 * isDead at zero. Fire and Reload hold the firing and reloading flags for an animation's length.
 * Destruct removes a projectile after a delay based on its hit distance.
 */
using UnityEngine;
using System.Collections;

public class Unit : MonoBehaviour {

	public int maxHealth = 100;
	public int currentHealth = 100;
	public int clipSize = 12;
	public int currentAmmo = 12;
	public int maxAmmo = 24;
	public bool firing;
	public bool reloading;
	public bool isDead;
	public Animation anim;
	public Transform projHolder;
	public GameObject proj;

	public void ModifyHealth (int amount) {
		if (currentHealth > 0) {
		    currentHealth += amount;
		}
		if (currentHealth > maxHealth) {
		    currentHealth = maxHealth;
		}
		if (currentHealth <= 0) {
		    currentHealth = 0;
			isDead = true;
		}
	}

	public void ModifyAmmo () {
		maxAmmo += clipSize;
	}

	public IEnumerator Fire () {
		anim.Play ("Fire");
		currentAmmo--;
		firing = true;
		yield return new WaitForSeconds (anim.clip.length);
		firing = false;
	}

	public IEnumerator Reload () {
		reloading = true;
		if (maxAmmo > 0) {
			anim.Play("Reload");
			yield return new WaitForSeconds(anim.GetClip("Reload").length);
			// Moves at most the missing rounds from reserve. With clip 12 and current 4, a reserve
			// of 5 gives current 9 and reserve 0, while a reserve of 20 gives 12 and 12.
			if (maxAmmo < clipSize - currentAmmo) {
				currentAmmo += maxAmmo;
				maxAmmo = 0;
			} else {
				maxAmmo -= clipSize - currentAmmo;
				currentAmmo = clipSize;
			}
		}
		reloading = false;
	}

	public IEnumerator Destruct (GameObject g, float distance) {
		// Waits one second per 100 units of hit distance.
		yield return new WaitForSeconds (distance/100);
		Destroy(g);
	}
}
