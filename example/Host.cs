/*
 * Drives the game from text commands. Main loads the title level and passes each console line to
 * Run until input ends or the game quits. Run turns a command into engine input, steps frames, and
 * prints the level number and what the GUI drew.
 */
using System;
using System.Linq;
using UnityEngine;

public class Host {

	public static void Main () {
		Load(0);
		for (string line; !Application.ended && (line = Console.ReadLine()) != null;) {
			Run(line);
		}
		if (Application.ended) {
			Console.WriteLine("The game has quit.");
		}
	}

	public static void Load (int level) {
		Application.levels = Levels.all;
		Application.LoadLevel(level);
		// LoadLevel only queues the level, which is built at the end of the first frame; the
		// second frame starts its behaviours and draws their GUI.
		Frames(2);
		Print();
	}

	public static void Run (string line) {
		string[] words = line.Trim().Split(' ', 2);
		string rest = words.Length > 1 ? words[1] : "";
		int frames = 2;
		try {
			// Numbers are parsed before the switch, so a malformed or missing number lands in the
			// catch below.
			float[] n = words[0] == "look" || words[0] == "walk" ? rest.Split(' ').Select(float.Parse).ToArray() : null;
			switch (words[0]) {
			case "click": GUI.click = rest; break;
			case "key": Input.keys.Add(Enum.Parse<KeyCode>(rest)); break;
			case "hold": case "release": Input.buttons[int.Parse(rest)] = words[0] == "hold"; break;
			case "look": Input.axes["Mouse X"] = n[0]; Input.axes["Mouse Y"] = n[1]; break;
			case "walk": Walk(n[0], n[1]); break;
			case "wait": frames = int.Parse(rest); break;
			case "where": Where(); return;
			default: Console.WriteLine("unknown command: " + line); return;
			}
		} catch (SystemException) {
			Console.WriteLine("unknown command: " + line);
			return;
		}
		Frames(frames);
		Print();
	}

	static void Frames (int n) {
		for (int i = 0; i < n && !Application.ended; i++) {
			Engine.Frame();
		}
	}

	static void Walk (float x, float z) {
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		// Moves in steps of at most 0.5 units, one frame each, so triggers see the path: walk 3 4
		// covers 5 units in 10 steps of (0.3, 0, 0.4).
		int steps = player ? (int)Math.Ceiling(Math.Sqrt(x * x + z * z) / 0.5) : 0;
		for (int i = 0; i < steps; i++) {
			player.transform.position += new Vector3(x, 0, z) * (1f / steps);
			Engine.Frame();
		}
	}

	static void Where () {
		foreach (GameObject g in Engine.scene) {
			Console.WriteLine(g.name + " [" + g.tag + "] " + g.transform.position);
		}
	}

	static void Print () {
		Console.WriteLine("level " + Application.loadedLevel);
		foreach (string s in GUI.drawn) {
			Console.WriteLine("  " + s.Replace("\n", "\n  "));
		}
	}
}
