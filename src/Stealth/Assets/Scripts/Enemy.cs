/*
 * Drives an enemy each frame. It patrols toward its current waypoint until found is set, by
 * Detector or by taking damage. It then confirms sight with a raycast and starts seeking: it turns
 * toward the player, closes in beyond fireRange, and shoots or reloads within it. Seeking also
 * sets the shared Goal.detected flag. A dead enemy only dims its sign light.
 */
using UnityEngine;

public class Enemy : Unit {

	public Transform[] waypoints;
	public int moveSpeed = 4;
	public int fireRange = 30;
	public int currentWaypoint;
	private Player player;
	private Quaternion rot;
	public Collider detector;
	public bool found;
	public bool seek;
	public Light sign;

	void Start () {
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
	} 

	void Update () {
		if (isDead == false) {
			// Any damage below maxHealth forces found and seek, so an enemy that has been shot
			// hunts the player even without sight.
			if (currentHealth < maxHealth) {
				found = true;
				seek = true;
			}
			if (found) {
				if (seek) {
					Goal.detected = true;
					float distance = Vector3.Distance(transform.position, player.transform.position);
					Aim();
					if (distance > fireRange) {
						MoveForward();
					} else if (distance < fireRange && firing == false) {
						if (currentAmmo > 0) {
							Shoot();
							StartCoroutine(Fire());
						} else {
							StartCoroutine(Reload());
						}
					}
				} else {
					RaycastHit hit;
					if (Physics.Raycast(transform.position, (player.transform.position - transform.position).normalized, out hit)) {
						if (hit.collider.tag == "Player") {
							seek = true;
						}
					}
				}
			}
			if (seek == false) {
				// Both positions are flattened to y = 0, so the patrol turn is yaw only. Slerp at
				// 0.05 covers 5% of the remaining angle each frame.
				rot = Quaternion.LookRotation(new Vector3(waypoints[currentWaypoint].transform.position.x, 0, waypoints[currentWaypoint].transform.position.z) - new Vector3(transform.position.x, 0, transform.position.z));
				transform.rotation = Quaternion.Slerp(transform.rotation, rot, 0.05f);
				MoveForward();
			}
		} else {
			sign.intensity -= Time.deltaTime * 3;
		}
	}

	void Shoot () {
		GameObject projectile = Instantiate(proj, projHolder.position, projHolder.rotation) as GameObject;
		projHolder.particleSystem.Play();
		RaycastHit hit;
		if (Physics.Raycast(projHolder.position, projHolder.forward, out hit, fireRange)) {
			if (hit.collider.tag == "Player") {
				player.ModifyHealth(-Random.Range(30,40));
			}
			StartCoroutine(Destruct(projectile, hit.distance));
		}
	}

	void Aim () {
		rot = Quaternion.LookRotation(new Vector3(player.transform.position.x, 0, player.transform.position.z) - new Vector3(transform.position.x, 0, transform.position.z));
		// Random.Range on ints returns 0 to 3, so the turn blend factor is 0, 0.1, 0.2 or 0.3 each
		// frame.
		float addedTime = (float)Random.Range(0,4)/10;
		transform.rotation = Quaternion.Slerp(transform.rotation, rot, addedTime);
		projHolder.rotation = Quaternion.Slerp(transform.rotation, rot, addedTime);
	}

	void MoveForward () {
		if (!Physics.Raycast (transform.position, transform.forward, 1)) 
			transform.Translate (Vector3.forward * moveSpeed * Time.deltaTime);
	}
}
