/*
 * Visual bullet that physics pushes forward once; it is destroyed after time seconds or on
 * touching any trigger.
 */
using UnityEngine;
using System.Collections;

public class Projectile : MonoBehaviour {

	public float time = 1;
	public int speed = 50;

	void Start () {
		StartCoroutine(Destruct());
		rigidbody.AddForce(transform.forward * speed);
	}

	void OnTriggerEnter (Collider c) {
		Destroy(gameObject);
	}

	IEnumerator Destruct () {
		yield return new WaitForSeconds(time);
		Destroy(gameObject);
	}
}
