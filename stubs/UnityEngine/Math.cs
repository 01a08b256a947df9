// Stand-in for Unity's math types (Vector2, Vector3, Quaternion, Matrix4x4, Mathf, Rect):
// only the members the game's scripts call.
using System;

namespace UnityEngine {

	public struct Vector2 {
		public float x;
		public float y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3 (Vector2 v) {
			return new Vector3 (v.x, v.y, 0);
		}

		public static implicit operator Vector2 (Vector3 v) {
			return new Vector2 (v.x, v.y);
		}
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude {
			get { return Mathf.Sqrt (x * x + y * y + z * z); }
		}

		public Vector3 normalized {
			get {
				float m = magnitude;
				return m > 1E-05f ? this / m : new Vector3 (0, 0, 0);
			}
		}

		public static float Magnitude (Vector3 v) {
			return v.magnitude;
		}

		public static float Dot (Vector3 a, Vector3 b) {
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta) {
			Vector3 toTarget = target - current;
			float distance = toTarget.magnitude;
			if (distance <= maxDistanceDelta || distance == 0f) {
				return target;
			}
			return current + toTarget / distance * maxDistanceDelta;
		}

		// Turns current towards target by at most maxRadiansDelta; its length moves by at most maxMagnitudeDelta.
		public static Vector3 RotateTowards (Vector3 current, Vector3 target, float maxRadiansDelta, float maxMagnitudeDelta) {
			float from = current.magnitude;
			float to = target.magnitude;
			float length = from + Mathf.Clamp (to - from, -maxMagnitudeDelta, maxMagnitudeDelta);
			Vector3 a = current.normalized;
			Vector3 b = target.normalized;
			float angle = (float)Math.Acos (Mathf.Clamp (Dot (a, b), -1f, 1f));
			if (angle <= maxRadiansDelta || Mathf.Sin (angle) < 1E-05f) {
				return (angle <= maxRadiansDelta ? b : a) * length;
			}
			float t = maxRadiansDelta / angle;
			Vector3 turned = a * (Mathf.Sin ((1 - t) * angle) / Mathf.Sin (angle)) + b * (Mathf.Sin (t * angle) / Mathf.Sin (angle));
			return turned * length;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d) {
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 operator / (Vector3 a, float d) {
			return new Vector3 (a.x / d, a.y / d, a.z / d);
		}

		// Approximate, as in Unity.
		public static bool operator == (Vector3 a, Vector3 b) {
			Vector3 d = a - b;
			return d.x * d.x + d.y * d.y + d.z * d.z < 9.99999944E-11f;
		}

		public static bool operator != (Vector3 a, Vector3 b) {
			return !(a == b);
		}

		public override string ToString () {
			return string.Format ("({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	// Keeps Euler angles in degrees: all the scripts read or build.
	public struct Quaternion {
		Vector3 angles;

		public static Quaternion identity {
			get { return new Quaternion (); }
		}

		public Vector3 eulerAngles {
			get { return angles; }
		}

		internal Vector3 forward {
			get {
				float pitch = angles.x * Mathf.Deg2Rad;
				float yaw = angles.y * Mathf.Deg2Rad;
				return new Vector3 (Mathf.Sin (yaw) * Mathf.Cos (pitch), -Mathf.Sin (pitch), Mathf.Cos (yaw) * Mathf.Cos (pitch));
			}
		}

		public static Quaternion Euler (float x, float y, float z) {
			Quaternion q;
			q.angles = new Vector3 (Wrap (x), Wrap (y), Wrap (z));
			return q;
		}

		public static Quaternion Euler (Vector3 euler) {
			return Euler (euler.x, euler.y, euler.z);
		}

		public static Quaternion LookRotation (Vector3 forward) {
			float yaw = Mathf.Atan2 (forward.x, forward.z) * Mathf.Rad2Deg;
			float pitch = -Mathf.Atan2 (forward.y, Mathf.Sqrt (forward.x * forward.x + forward.z * forward.z)) * Mathf.Rad2Deg;
			return Euler (pitch, yaw, 0);
		}

		static float Wrap (float degrees) {
			degrees %= 360f;
			return degrees < 0 ? degrees + 360f : degrees;
		}
	}

	// GUI.matrix: only the rotation that GUIUtility.RotateAroundPivot adds.
	public struct Matrix4x4 {
		internal float angle;
	}

	public static class Mathf {
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;

		public static float Abs (float f) {
			return Math.Abs (f);
		}

		public static float Sqrt (float f) {
			return (float)Math.Sqrt (f);
		}

		public static float Sin (float f) {
			return (float)Math.Sin (f);
		}

		public static float Cos (float f) {
			return (float)Math.Cos (f);
		}

		public static float Atan2 (float y, float x) {
			return (float)Math.Atan2 (y, x);
		}

		public static float Round (float f) {
			return (float)Math.Round (f);
		}

		public static float Clamp (float value, float min, float max) {
			return value < min ? min : (value > max ? max : value);
		}
	}

	public struct Rect {
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect (float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains (Vector2 point) {
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}

		public override string ToString () {
			return string.Format ("({0:0}, {1:0}, {2:0} x {3:0})", x, y, width, height);
		}
	}
}
