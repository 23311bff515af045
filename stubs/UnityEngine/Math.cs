// Stand-in for the Unity engine's math types (Vector2, Vector3, Quaternion, Color, Bounds, Mathf): plain, only what is
// called. The game is 2D, so a Quaternion keeps its Euler angles and turns vectors about z.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y) { this.x = x; this.y = y; }

		public static Vector2 zero { get { return new Vector2 (0, 0); } }
		public static Vector2 one { get { return new Vector2 (1, 1); } }
		public static Vector2 up { get { return new Vector2 (0, 1); } }
		public static Vector2 right { get { return new Vector2 (1, 0); } }

		public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2 (a.x + b.x, a.y + b.y); }
		public static Vector2 operator - (Vector2 a, Vector2 b) { return new Vector2 (a.x - b.x, a.y - b.y); }
		public static Vector2 operator - (Vector2 a) { return new Vector2 (-a.x, -a.y); }
		public static Vector2 operator * (Vector2 a, float d) { return new Vector2 (a.x * d, a.y * d); }
		public static Vector2 operator * (float d, Vector2 a) { return new Vector2 (a.x * d, a.y * d); }
		public static Vector2 operator / (Vector2 a, float d) { return new Vector2 (a.x / d, a.y / d); }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }

		public override string ToString () { return string.Format ("({0:F2}, {1:F2})", x, y); }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z = 0f) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public static Vector3 left { get { return new Vector3 (-1, 0, 0); } }
		public static Vector3 right { get { return new Vector3 (1, 0, 0); } }

		public float magnitude { get { return Mathf.Sqrt (x * x + y * y + z * z); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator - (Vector3 a) { return new Vector3 (-a.x, -a.y, -a.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator * (float d, Vector3 a) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator / (Vector3 a, float d) { return new Vector3 (a.x / d, a.y / d, a.z / d); }
		public static bool operator == (Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator != (Vector3 a, Vector3 b) { return !(a == b); }

		public override bool Equals (object o) { return o is Vector3 v && this == v; }
		public override int GetHashCode () { return x.GetHashCode () ^ y.GetHashCode () ^ z.GetHashCode (); }

		public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 Scale (Vector3 a, Vector3 b) { return new Vector3 (a.x * b.x, a.y * b.y, a.z * b.z); }
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp01 (t); }

		public override string ToString () { return string.Format ("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	public struct Quaternion
	{
		Vector3 euler;

		/// <summary>
		/// The default value here is already the identity, because it holds zero angles. In Unity a
		/// default Quaternion is all zeros and is not a valid rotation.
		/// </summary>
		public static Quaternion identity { get { return new Quaternion (); } }

		public static Quaternion Euler (Vector3 euler) { return new Quaternion { euler = euler }; }

		public Vector3 eulerAngles {
			get { return new Vector3 (Mathf.Repeat (euler.x, 360), Mathf.Repeat (euler.y, 360), Mathf.Repeat (euler.z, 360)); }
			set { euler = value; }
		}

		public static Quaternion Inverse (Quaternion q) { return Euler (-q.euler); }

		/// <summary>
		/// The Euler angles are simply added, which matches Unity only for turns about z alone;
		/// Unity composes rotations about x or y differently.
		/// </summary>
		public static Quaternion operator * (Quaternion a, Quaternion b) { return Euler (a.euler + b.euler); }

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			// Only the z angle turns the vector, about the z axis; Unity would also apply any x
			// and y rotation the quaternion holds.
			float r = q.euler.z * Mathf.Deg2Rad, c = Mathf.Cos (r), s = Mathf.Sin (r);
			return new Vector3 (v.x * c - v.y * s, v.x * s + v.y * c, v.z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color black { get { return new Color (0, 0, 0); } }
		public static Color white { get { return new Color (1, 1, 1); } }
		public static Color red { get { return new Color (1, 0, 0); } }
		public static Color blue { get { return new Color (0, 0, 1); } }
		public static Color cyan { get { return new Color (0, 1, 1); } }

		public static Color Lerp (Color x, Color y, float t)
		{
			t = Mathf.Clamp01 (t);
			return new Color (x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
		}
	}

	public struct Bounds
	{
		public Vector3 center, size;

		public Bounds (Vector3 center, Vector3 size) { this.center = center; this.size = size; }

		public Vector3 extents { get { return size * 0.5f; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;

		public static float Sqrt (float f) { return (float)Math.Sqrt (f); }
		public static float Abs (float f) { return Math.Abs (f); }
		public static float Sin (float f) { return (float)Math.Sin (f); }
		public static float Cos (float f) { return (float)Math.Cos (f); }
		public static float Pow (float f, float p) { return (float)Math.Pow (f, p); }
		public static float Min (float a, float b) { return Math.Min (a, b); }
		public static float Max (float a, float b) { return Math.Max (a, b); }
		public static float Clamp (float v, float min, float max) { return v < min ? min : v > max ? max : v; }
		public static float Clamp01 (float v) { return Clamp (v, 0, 1); }
		public static float Lerp (float a, float b, float t) { return a + (b - a) * Clamp01 (t); }
		public static float Repeat (float t, float length) { return t - (float)Math.Floor (t / length) * length; }
	}
}
