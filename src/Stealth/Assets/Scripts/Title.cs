/*
 * Main menu. OnGUI draws one of four windows, chosen by the achieve, level and credits flags in
 * that priority. Start builds three achievements from PlayerPrefs and sets "Ichi". The level
 * window shows a button for each unlocked level and a plain box for each locked one.
 */
using UnityEngine;

public class Title : MonoBehaviour {

	private int width = 200;
	private int height = 100;
	private int top;
	private int left;
	private bool credits;
	private bool level;
	private bool achieve;
	Achievement[] feats = new Achievement[3];

	void Start () {
		// Keys "0", "1" and "2" are written by Player on headshots, by Goal on an undetected
		// finish, and by Goal on Continue in scene 3. GetInt returns 0 for a missing key.
		feats[0] = new Achievement("Boom Headshot!", "Score 5 headshots.", PlayerPrefs.GetInt ("0"), 5);
		feats[1] = new Achievement("Undetectable", "Complete a level without being detected.", PlayerPrefs.GetInt ("1"), 1);
		feats[2] = new Achievement("Stealth Expert", "Beat the game.", PlayerPrefs.GetInt ("2"), 1);
		left = Screen.width/2 - width/2;
		top = Screen.height/2 - height/2;
		PlayerPrefs.SetInt("Ichi",1);
	}

	void OnGUI () {
		if (achieve) {
			// This window is widened to 300 pixels and shifted left by 100, so its left edge sits
			// 200 pixels left of screen centre.
			GUILayout.Window (3, new Rect (left - 100, top, 300, height), AchieveWindow, "Achievements");
		} else if (level) {
			GUILayout.Window (2, new Rect (left, top, width, height), LevelWindow, "Level Select");
		} else if (!credits) {
			GUILayout.Window (0, new Rect (left, top, width, height), TitleWindow, "Stealth");
		} else {
			GUILayout.Window (1, new Rect (left, top, width, height/2), CreditsWindow, "Credits");
		}
	}

	void TitleWindow (int id) {

		if (GUILayout.Button ("Start Game")) {
			Application.LoadLevel(1);
		}

		if (GUILayout.Button ("Choose Level")) {
			level = true;
		}
	
		if (GUILayout.Button ("Achievements")) {
			achieve = true;
		}

		if (GUILayout.Button ("Credits")) {
			credits = true;
		}
	
		if (GUILayout.Button ("Quit Game")) {
			Application.Quit();
		}
	}

	void CreditsWindow (int id) {
		GUILayout.Box ("Happy Birthday Gartatia!\nA gift to Gartatia, from Wellenor");

		if (GUILayout.Button ("Return")) {
			credits = false;
		}
	}

	void LevelWindow (int id) {

		// "Ichi" is set in Start, so level 1 shows as a button.
		if (PlayerPrefs.GetInt("Ichi") == 1) {
			if (GUILayout.Button ("Level 1")) {
				Application.LoadLevel(1);
			}
		} else {
			GUILayout.Box ("Level 1");
		}

		if (PlayerPrefs.GetInt("Ni") == 1) {
			if (GUILayout.Button ("Level 2")) {
				Application.LoadLevel(2);
			}
		} else {
			GUILayout.Box ("Level 2");
		}

		if (PlayerPrefs.GetInt("San") == 1) {
			if (GUILayout.Button ("Level 3")) {
				Application.LoadLevel(3);
			}
		} else {
			GUILayout.Box ("Level 3");
		}

		if (GUILayout.Button ("Return")) {
			level = false;
		}
	}

	void AchieveWindow (int id) {
		foreach (Achievement a in feats) {
			GUILayout.Box (a.ToString());
		}

		if (GUILayout.Button ("Return")) {
			achieve = false;
		}
	}
}
