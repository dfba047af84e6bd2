/*
 * Handles the player's input and HUD each frame: reloads, hitscan shooting along the screen-centre
 * ray, right-button zoom, a Q wall see-through toggle and Escape cursor release. When the player
 * is dead, it frees the cursor, disables mouse look and shows a retry/quit window. The static
 * canFire flag is shared with Menu.
 */
using UnityEngine;

public class Player : Unit {

	public Material wall;
	public Material invis;
	public static bool canFire = true;
	public MouseLook mouseX;
	public MouseLook mouseY;
	Ray ray;
	bool xray;

	void Start () {
		canFire = true;
		Screen.lockCursor = true;
	}

	void Update () {
		if (isDead == false) {
			if (xray) {
				XRay();
			}
			// Ray through the viewport centre (0.5, 0.5), matching the crosshair drawn in OnGUI.
			// Shoot uses its direction.
			ray = Camera.mainCamera.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
			if (!reloading && currentAmmo == 0) {
				StartCoroutine(Reload());
			}
			if (Input.GetMouseButton(0) && !firing && !reloading && currentAmmo > 0) {
				Shoot();
			}
			if (Input.GetKeyDown(KeyCode.R) && !reloading && currentAmmo != clipSize) {
				StartCoroutine(Reload());
			}
			if (Input.GetMouseButton(1) && !reloading) {
			    // A Lerp factor of 0.5 each frame halves the gap to 40 degrees, so 60 becomes 50,
			    // then 45.
			    Camera.mainCamera.fieldOfView = Mathf.Lerp(Camera.mainCamera.fieldOfView, 40, 0.5f);
				// Both sensitivities are set on both components because each MouseLook reads only
				// the axis its mode uses.
				mouseX.sensitivityX = 5;
				mouseY.sensitivityY = 5;
				mouseX.sensitivityY = 5;
				mouseY.sensitivityX = 5;
			} else {
				mouseX.sensitivityX = 10;
				mouseY.sensitivityY = 10;
				mouseX.sensitivityY = 10;
				mouseY.sensitivityX = 10;
				Camera.mainCamera.fieldOfView = Mathf.Lerp(Camera.mainCamera.fieldOfView, 60, 0.5f);
			}
			if (Input.GetKeyDown(KeyCode.Q)) {
				xray = !xray;
				// Turning X-ray off restores the wall material on every Wall-tagged object. While
				// it is on, XRay swaps only the wall straight ahead.
				if (!xray) {
					foreach (GameObject w in GameObject.FindGameObjectsWithTag("Wall")) {
						w.GetComponent<Renderer>().material = wall;
					}
				}
			}
			if (Input.GetKeyDown(KeyCode.Escape)) {
				Screen.lockCursor = !Screen.lockCursor;
				mouseX.enabled = !mouseX.enabled;
				mouseY.enabled = !mouseY.enabled;
			}
		} else {
			Screen.lockCursor = false;
			Input.ResetInputAxes();
			mouseX.enabled = false;
			mouseY.enabled = false;
		}
	}

	void Shoot () {
		if (canFire) {
			projHolder.particleSystem.Play();
			RaycastHit hit;
			// The hit test starts at the camera with a 50-unit range. The visual projectile spawns
			// at projHolder and is turned toward the hit point.
			bool hasHit = Physics.Raycast(Camera.mainCamera.transform.position, ray.direction, out hit, 50);
			GameObject projectile = Instantiate(proj, projHolder.position, projHolder.rotation) as GameObject;
			if (hasHit) {
				projectile.transform.LookAt(hit.point);
				if (hit.collider.tag == "Enemy") {
			    	Enemy e = hit.collider.GetComponent<Enemy>();
					e.ModifyHealth(-Random.Range(25,35));
				} else if (hit.collider.tag == "Head") {
					PlayerPrefs.SetInt("0",PlayerPrefs.GetInt("0")+1);
					Enemy e = hit.collider.transform.parent.GetComponent<Enemy>();
					e.ModifyHealth(-e.maxHealth);
				}
				StartCoroutine(Destruct(projectile, hit.distance));
			}
		    StartCoroutine(Fire());
		}
	}

	void XRay () {
		RaycastHit hit;
		if (Physics.Raycast(transform.position, transform.forward, out hit)) {
			if (hit.collider.tag == "Wall") {
				hit.collider.renderer.material = invis;
			}
		}
	}

	void OnGUI () {
		GUI.Label (new Rect(Screen.width/2 - 4, Screen.height/2-10, 8, 20), "+");
		GUI.color = Color.red;
		GUI.Box (new Rect ((Screen.width/2) - 150, 10, 300, 24), "Advance to the waypoint to beat the level");
		// The health bar width scales to 200 pixels, so 65/100 gives 130. The float cast keeps the
		// ratio from truncating to 0.
		GUI.Box (new Rect (10, 10, ((float)currentHealth/maxHealth) * 200, 22), string.Empty);
		GUI.Box (new Rect (10, 10, 200, 22), "Health: " + currentHealth + "/" + maxHealth);
		GUI.Box (new Rect (10, Screen.height - 32, 150, 22), "Max Ammo: " + maxAmmo);
		GUI.Box (new Rect (10, Screen.height - 62, 150, 22), "Current Ammo: " + currentAmmo);

		if (isDead) {
			GUI.Window (5, new Rect (Screen.width/2-100, Screen.height/2-50, 200, 100), DeadWindow, "Mission Failed");
		}
	}

	void DeadWindow (int id) {
		GUILayout.Box ("You are dead.");

		if (GUILayout.Button ("Retry")) {
			Application.LoadLevel(Application.loadedLevel);
		}

		if (GUILayout.Button ("Quit")) {
			Application.LoadLevel(0);
		}
	}
}
