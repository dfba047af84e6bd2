// Stand-in for the Unity engine: the frame loop, physics, input, screen, GUI, levels and saved values,
// with the few host-side members (Engine.Frame, Application.levels, GUI.click and GUI.drawn, Input's fields) that a host drives it by.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Engine {
		public static List<GameObject> scene = new List<GameObject>();
		static List<(MonoBehaviour owner, IEnumerator routine, float wake)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static List<T> All<T> () { return scene.SelectMany(g => g.components.OfType<T>()).ToList(); }

		internal static void Resume (MonoBehaviour owner, IEnumerator routine) {
			if (routine.MoveNext()) {
				routines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
			}
		}

		public static void Frame () {
			foreach (MonoBehaviour b in All<MonoBehaviour>().Where(b => b.enabled && !b.started)) {
				b.started = true;
				b.Send("Start");
			}
			Send("Update");
			foreach (var r in routines.ToList().Where(r => r.wake <= Time.time + 0.001f)) {
				routines.Remove(r);
				Resume(r.owner, r.routine);
			}
			Physics.Step();
			GUI.drawn.Clear();
			Send("OnGUI");
			Input.ResetInputAxes();
			GUI.click = null;
			Time.time += Time.deltaTime;
			scene.RemoveAll(g => g.destroyed);
			routines.RemoveAll(r => r.owner.gameObject.destroyed);
			if (Application.next >= 0) {
				scene.Clear();
				routines.Clear();
				touching.Clear();
				Application.loadedLevel = Application.next;
				Application.next = -1;
				Application.levels[Application.loadedLevel]();
			}
		}

		internal static void Send (string message) {
			foreach (MonoBehaviour b in All<MonoBehaviour>().Where(b => b.enabled && b.started)) {
				b.Send(message);
			}
		}

		internal static void Touch (Collider trigger, Collider other, bool now) {
			if (now ? touching.Add((trigger, other)) : touching.Remove((trigger, other))) {
				// Only the trigger's object gets the message here, unlike Unity, which also sends
				// it to the other collider's object.
				trigger.gameObject.Send(now ? "OnTriggerEnter" : "OnTriggerExit", other);
			}
		}
	}

	public class Physics {
		internal static void Step () {
			foreach (Rigidbody r in Engine.All<Rigidbody>()) {
				// Bodies move only by their velocity here, with no gravity, unlike Unity, where a
				// Rigidbody uses gravity by default.
				r.transform.position += r.velocity * Time.deltaTime;
			}
			List<Collider> boxes = Engine.All<Collider>();
			foreach (Collider t in boxes.Where(c => c.isTrigger)) {
				foreach (Collider c in boxes.Where(c => !c.isTrigger && c.gameObject != t.gameObject)) {
					Engine.Touch(t, c, t.Overlaps(c));
				}
			}
		}

		public static bool Raycast (Vector3 origin, Vector3 direction, float maxDistance) {
			RaycastHit hit;
			return Raycast(origin, direction, out hit, maxDistance);
		}

		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance = Mathf.Infinity) {
			hit = new RaycastHit { distance = maxDistance };
			Vector3 d = direction.normalized;
			foreach (Collider c in Engine.All<Collider>().Where(c => !c.isTrigger)) {
				Vector3 low = c.transform.position - c.size * 0.5f, high = c.transform.position + c.size * 0.5f;
				float near = 0, far = hit.distance;
				bool inside = true;
				for (int i = 0; i < 3; i++) {
					inside &= origin[i] > low[i] && origin[i] < high[i];
					float a = (low[i] - origin[i]) / d[i], b = (high[i] - origin[i]) / d[i];
					near = Math.Max(near, Math.Min(a, b));
					far = Math.Min(far, Math.Max(a, b));
				}
				if (!inside && near <= far) {
					hit = new RaycastHit { collider = c, distance = near, point = origin + d * near };
				}
			}
			return hit.collider;
		}
	}

	public class Time {
		/// <summary>
		/// A fixed step, unlike Unity, where deltaTime varies from frame to frame.
		/// </summary>
		public static float deltaTime = 0.02f;
		public static float time;
	}

	public class Application {
		public static Action[] levels;
		public static int loadedLevel;
		public static bool ended;
		internal static int next = -1;
		static bool cancelled;

		public static void LoadLevel (int level) {
			next = level;
		}

		public static void Quit () {
			cancelled = false;
			Engine.Send("OnApplicationQuit");
			ended = !cancelled;
		}

		public static void CancelQuit () {
			cancelled = true;
		}
	}

	public enum KeyCode { Escape, Q, R }

	public class Input {
		public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static bool[] buttons = new bool[3];
		public static Dictionary<string, float> axes = new Dictionary<string, float>();

		public static bool GetKeyDown (KeyCode key) { return keys.Contains(key); }
		public static bool GetMouseButton (int button) { return buttons[button]; }
		public static float GetAxis (string axis) { return axes.GetValueOrDefault(axis); }

		public static void ResetInputAxes () {
			keys.Clear();
			axes.Clear();
		}
	}

	public class Screen {
		/// <summary>
		/// Fixed here, unlike Unity, where these give the actual screen size.
		/// </summary>
		public static int width = 800, height = 600;
		public static bool showCursor = true, lockCursor;
	}

	public class GUI {
		public delegate void WindowFunction (int id);
		public static Color color;
		public static List<string> drawn = new List<string>();
		public static string click;

		public static void Label (Rect position, string text) {
			drawn.Add("label: " + text);
		}

		public static void Box (Rect position, string text) {
			drawn.Add("box: " + text);
		}

		public static Rect Window (int id, Rect position, WindowFunction function, string title) {
			drawn.Add("window: " + title);
			function(id);
			return position;
		}
	}

	public class GUILayout {
		public static Rect Window (int id, Rect position, GUI.WindowFunction function, string title) { return GUI.Window(id, position, function, title); }

		public static void Box (string text) {
			GUI.Box(new Rect(), text);
		}

		public static bool Button (string text) {
			GUI.drawn.Add("button: " + text);
			if (text != GUI.click) {
				return false;
			}
			GUI.click = null;
			return true;
		}
	}

	public class PlayerPrefs {
		/// <summary>
		/// Values live only in memory here, unlike Unity, which saves them on disk.
		/// </summary>
		static Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt (string key) { return values.GetValueOrDefault(key); }

		public static void SetInt (string key, int value) {
			values[key] = value;
		}

		public static void DeleteAll () {
			values.Clear();
		}
	}
}
