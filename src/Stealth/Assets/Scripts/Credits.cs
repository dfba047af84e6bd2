/*
 * Draws a centred end-of-game window. It first shows a congratulations box; after its button is
 * pressed, it shows a credits box whose button loads scene 0. The credits and win flags choose
 * which window OnGUI draws each pass.
 */
using UnityEngine;

public class Credits : MonoBehaviour {

	private int width = 200;
	private int height = 75;
	private int top;
	private int left;
	private bool win = true;
	private bool credits;

	void Start () {
		// Centres the 200x75 window using integer division; for example, on 800x600, left = 300
		// and top = 263.
		top = Screen.height/2 - height/2;
		left = Screen.width/2 - width/2;
		Screen.showCursor = true;
	}

	void OnGUI () {
		if (!credits && win == true) {
			GUILayout.Window(0, new Rect(left, top, width, height), CongratsWindow, "Congratulations");
		} else {
			GUILayout.Window(0, new Rect(left, top, width, height), CreditsWindow, "Credits");
		}
	}

	void CreditsWindow (int windowID) {
		GUILayout.Box ("Happy Birthday Gartatia!\nA gift to Gartatia, from Wellenor.");

		if (GUILayout.Button ("Return to Main Menu")) {
			win = false;
			Application.LoadLevel(0);
		}
	}

	void CongratsWindow (int windowID) {
		GUILayout.Box ("Congratulations you beat the game!");

		if (GUILayout.Button ("Continue to Credits")) {
			credits = true;
			win = false;
		}
	}
}
