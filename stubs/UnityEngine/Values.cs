// Stand-in for the Unity engine: the value types and small helpers that the scripts call.
using System;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) { this.x = x; this.y = y; }

		public float magnitude { get { return MathF.Sqrt(x * x + y * y); } }

		public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator * (Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2(v.x, v.y); }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3(v.x, v.y, 0); }

		public override string ToString () { return string.Format("({0:F2}, {1:F2})", x, y); }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public static float Distance (Vector3 a, Vector3 b) {
			Vector3 d = a + b * -1;
			return MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}

		// t is held between 0 and 1.
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) {
			t = Mathf.Clamp(t, 0, 1);
			return a + (b + a * -1) * t;
		}

		public override string ToString () { return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color green { get { return new Color(0, 1, 0, 1); } }
		/// <summary>
		/// Yellow is pure (1, 1, 0, 1) in this stub, unlike Unity, whose Color.yellow is (1, 0.92,
		/// 0.016, 1).
		/// </summary>
		public static Color yellow { get { return new Color(1, 1, 0, 1); } }

		public override string ToString () { return string.Format("RGBA({0:F2}, {1:F2}, {2:F2}, {3:F2})", r, g, b, a); }
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

		public Vector2 center { get { return new Vector2(x + width / 2, y + height / 2); } }
	}

	public static class Mathf {
		public static int FloorToInt (float f) { return (int)MathF.Floor(f); }

		public static float Clamp (float value, float min, float max) {
			if (value < min) {
				return min;
			}
			return value > max ? max : value;
		}
	}

	public static class Time {
		public static float time;
		/// <summary>
		/// deltaTime is a fixed 1/60 here, even in FixedUpdate, unlike Unity, where it follows the
		/// frame time and is fixedDeltaTime inside FixedUpdate.
		/// </summary>
		public static float deltaTime = 1f / 60;
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine(message); }
	}
}
