// Stand-in for the Unity engine: vectors, rotations, rays and the small value types the scripts use.
using System;
using N = System.Numerics;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public static readonly Vector3 zero = new Vector3(0, 0, 0), up = new Vector3(0, 1, 0), right = new Vector3(1, 0, 0), forward = new Vector3(0, 0, 1);

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		/// <summary>
		/// Any index other than 0 or 1 gives z here, unlike Unity, which throws for indexes outside
		/// 0 to 2.
		/// </summary>
		public float this[int i] { get { return i == 0 ? x : i == 1 ? y : z; } }
		public float magnitude { get { return MathF.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this * (1 / m) : zero; } }

		public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public override string ToString () { return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	public struct Quaternion {
		N.Quaternion q;

		Quaternion (N.Quaternion q) {
			this.q = q;
		}

		public static Quaternion identity { get { return new Quaternion(N.Quaternion.Identity); } }
		public Vector3 eulerAngles {
			get {
				Vector3 f = this * Vector3.forward, r = this * Vector3.right, u = this * Vector3.up;
				// Angles come out between -180 and 180 here, unlike Unity, which gives 0 to 360.
				return new Vector3(MathF.Asin(-f.y), MathF.Atan2(f.x, f.z), MathF.Atan2(r.y, u.y)) * Mathf.Rad2Deg;
			}
		}

		public static Quaternion Euler (float x, float y, float z) { return new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad)); }
		public static Quaternion LookRotation (Vector3 f) { f = f.normalized; return Euler(-MathF.Asin(f.y) * Mathf.Rad2Deg, MathF.Atan2(f.x, f.z) * Mathf.Rad2Deg, 0); }
		public static Quaternion Slerp (Quaternion a, Quaternion b, float t) { return new Quaternion(N.Quaternion.Slerp(a.q, b.q, Mathf.Clamp(t, 0, 1))); }
		public static Quaternion Inverse (Quaternion a) { return new Quaternion(N.Quaternion.Inverse(a.q)); }
		public static Quaternion operator * (Quaternion a, Quaternion b) { return new Quaternion(a.q * b.q); }
		public static Vector3 operator * (Quaternion a, Vector3 v) { N.Vector3 r = N.Vector3.Transform(new N.Vector3(v.x, v.y, v.z), a.q); return new Vector3(r.X, r.Y, r.Z); }
	}

	public struct Ray {
		public Vector3 origin, direction;

		public Ray (Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit {
		public Collider collider;
		public float distance;
		public Vector3 point;
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public struct Color {
		public float r, g, b, a;
		public static readonly Color red = new Color { r = 1, a = 1 };
	}

	public class Mathf {
		public const float Infinity = float.PositiveInfinity, Deg2Rad = MathF.PI / 180, Rad2Deg = 180 / MathF.PI;

		public static float Clamp (float value, float min, float max) { return Math.Clamp(value, min, max); }
		public static float Max (float a, float b) { return Math.Max(a, b); }
		public static float Lerp (float a, float b, float t) { return a + (b - a) * Clamp(t, 0, 1); }
	}

	public class Random {
		static System.Random numbers = new System.Random();

		public static int Range (int min, int max) { return numbers.Next(min, max); }
	}
}
