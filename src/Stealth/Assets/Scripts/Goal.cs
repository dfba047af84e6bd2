/*
 * Ends a level when the player enters this trigger: it frees the cursor, disables both mouse-look
 * components and draws a completion window. The window stores unlock and achievement flags in
 * PlayerPrefs, then loads the next scene or scene 0. Start resets the static detected flag, which
 * Enemy sets while seeking.
 */
using UnityEngine;

public class Goal : MonoBehaviour {

	private bool complete;
	public static bool detected = false;
	private Player player;

	void Start () {
		detected = false;
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
	}

	void OnTriggerEnter (Collider c) {
		if (c.tag == "Player") {
			complete = true;
			player.mouseX.enabled = false;
			player.mouseY.enabled = false;
			Screen.lockCursor = false;
		}
	}

	void OnGUI () {
		if (complete) {
			GUI.Window (3, new Rect ((Screen.width / 2) - 150, (Screen.height / 2) - 65, 300, 130), FinishWindow, "Level Complete");
		}
	}

	void FinishWindow (int id) {
		GUILayout.Box ("Level Complete.\n Press continue to move on to the next level\nor quit to return to the main menu.");

		// Runs on every GUI pass while the window is open, so an undetected finish stores key "1"
		// = 1 before any button is pressed.
		if (detected == false) {
			PlayerPrefs.SetInt("1",1);
		}

		if (GUILayout.Button ("Continue")) {
				if (Application.loadedLevel == 1) {
					PlayerPrefs.SetInt ("Ni", 1);
				} else if (Application.loadedLevel == 2) {
					PlayerPrefs.SetInt ("San", 1);
				} else if (Application.loadedLevel == 3) {
					PlayerPrefs.SetInt ("2", 1);
				}

				Application.LoadLevel (Application.loadedLevel + 1);
		}

		if (Application.loadedLevel != 3) {
			if (GUILayout.Button ("Quit")) {
					if (Application.loadedLevel == 1) {
						PlayerPrefs.SetInt ("Ni", 1);
					} else if (Application.loadedLevel == 2) {
						PlayerPrefs.SetInt ("San", 1);
					} else if (Application.loadedLevel == 3) {
						PlayerPrefs.SetInt ("2", 1);
					}

					Application.LoadLevel (0);
			}
		}
	}

}
