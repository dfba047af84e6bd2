// Stand-in for the Unity engine: game objects, their components and the messages sent to behaviours.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		/// <summary>
		/// Tests only for null here, unlike Unity, where a destroyed object also counts as false.
		/// </summary>
		public static implicit operator bool (Object o) { return o != null; }

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			// Copies only this object's own components, shallowly and without child objects,
			// unlike Unity, which clones the whole hierarchy.
			GameObject g = ((GameObject)original).Clone();
			g.transform.position = position;
			g.transform.rotation = rotation;
			return g;
		}

		/// <summary>
		/// Takes only game objects, unlike Unity, where Destroy can also remove a single component.
		/// </summary>
		public static void Destroy (Object o) {
			((GameObject)o).destroyed = true;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public List<Component> components = new List<Component>();
		public Transform transform;
		internal bool destroyed;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public T AddComponent<T> () where T : Component, new() {
			// No Awake or OnEnable is sent here, unlike Unity.
			T c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T> () { return components.OfType<T>().FirstOrDefault(); }
		public static GameObject FindGameObjectWithTag (string tag) { return Engine.scene.Find(g => g.tag == tag); }
		public static GameObject[] FindGameObjectsWithTag (string tag) { return Engine.scene.FindAll(g => g.tag == tag).ToArray(); }

		internal GameObject Clone () {
			GameObject g = new GameObject(name) { tag = tag };
			foreach (Component c in components.Skip(1)) {
				g.components.Add(c.CopyTo(g));
			}
			return g;
		}

		internal void Send (string message, params object[] args) {
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) {
				b.Send(message, args);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public T GetComponent<T> () { return gameObject.GetComponent<T>(); }

		internal Component CopyTo (GameObject g) {
			Component c = (Component)MemberwiseClone();
			c.gameObject = g;
			return c;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void StartCoroutine (IEnumerator routine) {
			Engine.Resume(this, routine);
		}

		internal void Send (string message, params object[] args) {
			GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
		}
	}

	public class Transform : Component {
		public Transform parent;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Vector3 position {
			get { return parent ? parent.TransformPoint(localPosition) : localPosition; }
			set { localPosition = parent ? parent.InverseTransformPoint(value) : value; }
		}
		public Quaternion rotation {
			get { return parent ? parent.rotation * localRotation : localRotation; }
			set { localRotation = parent ? Quaternion.Inverse(parent.rotation) * value : value; }
		}
		public Vector3 localEulerAngles {
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value.x, value.y, value.z); }
		}
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformPoint (Vector3 p) { return position + rotation * p; }
		public Vector3 InverseTransformPoint (Vector3 p) { return Quaternion.Inverse(rotation) * (p - position); }
		public void Translate (Vector3 v) { position += rotation * v; }
		public void Rotate (float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }
		public void LookAt (Vector3 p) { rotation = Quaternion.LookRotation(p - position); }
	}

	public class Collider : Component {
		public Vector3 size = new Vector3(1, 1, 1);
		public bool isTrigger;

		internal bool Overlaps (Collider c) {
			Vector3 d = c.transform.position - transform.position, s = (size + c.size) * 0.5f;
			// An axis-aligned box that ignores rotation, unlike Unity's BoxCollider, which turns
			// with its transform.
			return System.Math.Abs(d.x) < s.x && System.Math.Abs(d.y) < s.y && System.Math.Abs(d.z) < s.z;
		}
	}

	public class Rigidbody : Component {
		public bool freezeRotation;
		public Vector3 velocity;

		public void AddForce (Vector3 force) {
			// Adds the force straight to velocity, unlike Unity, which by default scales it by
			// mass and the time step.
			velocity += force;
		}
	}

	public class Renderer : Component {
		public Material material;
	}

	public class Material : Object {
	}

	public class Light : Behaviour {
		float level = 1;

		public float intensity { get { return level; } set { level = Mathf.Max(value, 0); } }
	}

	public class ParticleSystem : Component {
		public bool isPlaying;

		public void Play () {
			isPlaying = true;
		}
	}

	public class Animation : Behaviour {
		public AnimationClip clip;
		public Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		public string playing;

		public void Play (string animation) {
			playing = animation;
		}

		public AnimationClip GetClip (string animation) { return clips[animation]; }
	}

	public class AnimationClip : Object {
		public float length;
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60;
		/// <summary>
		/// Throws when no object is tagged MainCamera, unlike Unity, which returns null.
		/// </summary>
		public static Camera main { get { return GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>(); } }
		public static Camera mainCamera { get { return main; } }
		float scale { get { return System.MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }
		float aspect { get { return (float)Screen.width / Screen.height; } }

		public Ray ViewportPointToRay (Vector3 p) {
			return new Ray(transform.position, transform.rotation * new Vector3((p.x * 2 - 1) * scale * aspect, (p.y * 2 - 1) * scale, 1).normalized);
		}

		public Vector3 WorldToViewportPoint (Vector3 p) {
			Vector3 l = transform.InverseTransformPoint(p);
			return new Vector3(0.5f + l.x / (l.z * scale * aspect) / 2, 0.5f + l.y / (l.z * scale) / 2, l.z);
		}
	}

	public class WaitForSeconds {
		public float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public class AddComponentMenu : System.Attribute {
		public string menuName;

		public AddComponentMenu (string menuName) {
			this.menuName = menuName;
		}
	}
}
