/*
 * Builds the scene for each level number. The array all holds one builder per level: the title at
 * 0, the same Game scene at 1 to 3, and the credits at 4. Application.LoadLevel runs the chosen
 * builder after clearing the old scene. Every object joins Engine.scene when it is constructed,
 * and the builders wire components to each other by plain field assignment.
 */
using System;
using UnityEngine;

public class Levels {

	public static Action[] all = { () => Make("Title", null, 0, 0, 0).AddComponent<Title>(), Game, Game, Game, () => Make("Credits", null, 0, 0, 0).AddComponent<Credits>() };

	static void Game () {
		GameObject p = Make("Player", null, 0, 1, 0, "Player");
		Box(p, 1, 2, 1);
		Player player = p.AddComponent<Player>();
		player.mouseX = p.AddComponent<MouseLook>();
		player.mouseX.axes = MouseLook.RotationAxes.MouseX;
		GameObject cam = Make("Camera", p.transform, 0, 0.5f, 0, "MainCamera");
		cam.AddComponent<Camera>();
		player.mouseY = cam.AddComponent<MouseLook>();
		player.mouseY.axes = MouseLook.RotationAxes.MouseY;
		GameObject proj = Make("Projectile", null, 0, 0, 0);
		proj.AddComponent<Projectile>();
		proj.AddComponent<Rigidbody>();
		Box(proj, 0.2f, 0.2f, 0.2f, true);
		// The projectile is kept only as a template outside the scene, so it neither updates nor
		// collides until a copy is instantiated.
		Engine.scene.Remove(proj);
		Arm(player, proj, 0.4f);
		player.wall = new Material { name = "Wall" };
		player.invis = new Material { name = "Invisible" };
		GameObject wall = Make("Wall", null, -8, 1, 27, "Wall");
		Box(wall, 2, 4, 3);
		wall.AddComponent<Renderer>().material = player.wall;
		// Enemy A stands at (0, 30) with waypoints at x -6 and 6 on the same line; Enemy B's
		// waypoints lie along x 0, at z 35 and 47.
		Guard("Enemy A", 0, 30, -6, 30, 6, 30, proj);
		Guard("Enemy B", 0, 41, 0, 35, 0, 47, proj);
		GameObject goal = Make("Goal", null, 0, 1, 70);
		Box(goal, 4, 4, 4, true);
		goal.AddComponent<Goal>();
		Make("Objective", null, 0, 0, 0).AddComponent<Objective>().target = goal.transform;
		Make("Menu", null, 0, 0, 0).AddComponent<Menu>();
	}

	static void Guard (string name, float x, float z, float x0, float z0, float x1, float z1, GameObject proj) {
		GameObject g = Make(name, null, x, 1, z, "Enemy");
		Box(g, 1, 2, 1);
		Enemy e = g.AddComponent<Enemy>();
		Arm(e, proj, 0);
		e.sign = g.AddComponent<Light>();
		Box(Make(name + " Head", g.transform, 0, 1.4f, 0, "Head"), 0.6f, 0.6f, 0.6f);
		GameObject detector = Make(name + " Detector", g.transform, 0, 0, 0);
		// A 16 by 16 trigger centred on the guard: a player box 1 unit wide overlaps it when
		// within 8.5 units along both x and z.
		e.detector = Box(detector, 16, 4, 16, true);
		detector.AddComponent<Detector>().e = e;
		e.waypoints = new[] { Post(e, x0, z0), Post(e, x1, z1) };
	}

	static Transform Post (Enemy e, float x, float z) {
		GameObject w = Make(e.gameObject.name + " Waypoint", null, x, 1, z);
		Box(w, 1, 2, 1, true);
		w.AddComponent<Waypoint>().e = e;
		return w.transform;
	}

	static void Arm (Unit u, GameObject proj, float x) {
		u.anim = u.gameObject.AddComponent<Animation>();
		// Fire is both the default clip and a named clip.
		u.anim.clip = u.anim.clips["Fire"] = new AnimationClip { name = "Fire", length = 0.1f };
		u.anim.clips["Reload"] = new AnimationClip { name = "Reload", length = 1 };
		GameObject gun = Make(u.gameObject.name + " Gun", u.transform, x, 0.3f, 0.8f);
		gun.AddComponent<ParticleSystem>();
		u.projHolder = gun.transform;
		u.proj = proj;
	}

	static GameObject Make (string name, Transform parent, float x, float y, float z, string tag = "Untagged") {
		GameObject g = new GameObject(name) { tag = tag };
		// The parent is set before localPosition, so the coordinates given are relative to the
		// parent.
		g.transform.parent = parent;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	static Collider Box (GameObject g, float x, float y, float z, bool trigger = false) {
		Collider c = g.AddComponent<Collider>();
		c.size = new Vector3(x, y, z);
		c.isTrigger = trigger;
		return c;
	}
}
