/*
 * Escape toggles a pause options window and flips Player.canFire with it. The window's buttons
 * resume play, load scene 0 or quit. A separate confirmation window appears when the application
 * is asked to quit.
 */
using UnityEngine;

public class Menu : MonoBehaviour {

	int width = 200;
	int height = 100;
	int top;
	int left;
	bool open;
	bool quit;
	Player player;

	void Start () {
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
		left = Screen.width/2 - width/2;
		top = Screen.height/2 - height/2;
	}

	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			open = !open;
			Player.canFire = !Player.canFire;
		}
	}

	void OnGUI () {
		if (open == true && !quit) {
			GUILayout.Window (1, new Rect (left, top, width, height), OptionsWindow, "Options Menu");
		}

		if (quit) {
			GUILayout.Window (2, new Rect (left, top, width, height - 25), QuitWindow, "Do You Want to Quit?");
		}
	}
	void OptionsWindow (int id) {
		if (GUILayout.Button ("Return to Game")) {
			open = false;
			Player.canFire = true;
			// Resuming relocks the cursor and re-enables both mouse-look components, which
			// Player's own Escape handling toggles.
			Screen.lockCursor = true;
			player.mouseX.enabled = true;
			player.mouseY.enabled = true;
		}

		if (GUILayout.Button ("Return to Title Screen")) {
			Application.LoadLevel (0);
		}

		if (GUILayout.Button ("Quit Game")) {
			Application.Quit ();
		}
	}

	void QuitWindow (int id) {
		if (GUILayout.Button ("Quit Game")) {
			Application.Quit ();
		}
		
		if (GUILayout.Button ("Cancel Quit")) {
			Player.canFire = true;
			quit = false;
		}
	}

	/// <summary>
	/// The first quit request is cancelled and raises the quit flag, which makes OnGUI show
	/// QuitWindow. A second request, with quit already true, is let through. Cancel Quit resets the
	/// flag.
	/// </summary>
	void OnApplicationQuit () {
		if (quit == false) {
			Application.CancelQuit ();
		}
		
		quit = true;
	}
}
