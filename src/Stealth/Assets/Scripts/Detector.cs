/*
 * Trigger volume for one Enemy. A player entering it sets found. A dead Enemy entering it,
 * confirmed by a ray from the watcher that hits an Enemy collider, sets both found and seek. Exit
 * clears found unless the enemy is seeking.
 */
using UnityEngine;

public class Detector : MonoBehaviour {

	public Enemy e;

	void OnTriggerEnter (Collider c) {
		if (c.tag == "Player") {
			e.found = true;
		} else if (c.tag == "Enemy" && c.GetComponent<Enemy>().isDead == true) {
			RaycastHit hit;
			Vector3 direction = c.transform.position - e.transform.position;
			if (Physics.Raycast(e.transform.position, direction.normalized, out hit)) {
				if (hit.collider.tag == "Enemy") {
					e.found = true;
					e.seek = true;
				}
			}
		}
	}

	void OnTriggerExit (Collider c) {
		if (c.tag == "Player" && e.seek == false) {
			e.found = false;
		}
	}
}
