// A stand-in for the Unity engine, with no rendering, sound or physics: vectors, rotations,
// colours and the maths helpers that the game's scripts call.
using System.Globalization;

namespace UnityEngine {
	// == is Unity's approximate comparison; Equals and GetHashCode are not needed here.
#pragma warning disable CS0660, CS0661
	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator * (Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		/// <summary>Two vectors closer than 1e-5 count as equal.</summary>
		public static bool operator == (Vector3 a, Vector3 b) {
			float dx = a.x - b.x, dy = a.y - b.y, dz = a.z - b.z;
			return dx * dx + dy * dy + dz * dz < 1e-10f;
		}

		public static bool operator != (Vector3 a, Vector3 b) {
			return !(a == b);
		}

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) {
			return new Vector3(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), Mathf.Lerp(a.z, b.z, t));
		}

		public override string ToString () {
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}
#pragma warning restore CS0660, CS0661

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	/// <summary>Keeps the angles it was made from.</summary>
	public struct Quaternion {
		public Vector3 eulerAngles;

		public static Quaternion identity {
			get { return new Quaternion(); }
		}

		public static Quaternion Euler (float x, float y, float z) {
			Quaternion rotation = new Quaternion();
			rotation.eulerAngles = new Vector3(x, y, z);
			return rotation;
		}
	}

	/// <summary>Channels are kept as given, not clamped to 0..1.</summary>
	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Mathf {
		public static float Round (float f) {
			return (float)System.Math.Round(f);
		}

		public static float Lerp (float a, float b, float t) {
			t = System.Math.Max(0f, System.Math.Min(1f, t));
			return a + (b - a) * t;
		}
	}

	public static class Random {
		static readonly System.Random generator = new System.Random();

		/// <summary>From min up to but not including max.</summary>
		public static int Range (int min, int max) {
			return generator.Next(min, max);
		}

		public static float Range (float min, float max) {
			return min + (float)generator.NextDouble() * (max - min);
		}
	}
}
