/*
 * Base class for the game tests. Engine, input and PlayerPrefs state is static and shared, so the
 * constructor resets saved values, mouse buttons and the quit flag, and parallel test runs are
 * disabled. Until gives a condition up to 2000 frames, which is 40 game seconds. Shoot turns a
 * target's camera-local angles into look values at 10 degrees per unit.
 */
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Play {

	public Play () {
		PlayerPrefs.DeleteAll();
		Input.buttons = new bool[3];
		Application.ended = false;
	}

	protected static string Shown { get { return string.Join("\n", GUI.drawn); } }
	protected static Player player { get { return Find<Player>("Player"); } }

	protected static T Find<T> (string name) { return Engine.scene.Find(g => g.name == name).GetComponent<T>(); }

	protected static void Run (params string[] lines) {
		foreach (string line in lines) {
			Host.Run(line);
		}
	}

	protected static void Until (Func<bool> done) {
		for (int i = 0; i < 2000 && !done(); i++) {
			Engine.Frame();
		}
		Assert.True(done());
	}

	protected static void Shoot (Vector3 at) {
		Vector3 d = Camera.main.transform.InverseTransformPoint(at);
		Run("look " + MathF.Atan2(d.x, d.z) * Mathf.Rad2Deg / 10 + " " + MathF.Atan2(d.y, d.z) * Mathf.Rad2Deg / 10, "hold 0", "release 0");
	}
}
