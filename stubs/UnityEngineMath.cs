// Stands in for the Unity engine: vectors, rotations, rectangles, colours and Mathf.
using System;
using System.Globalization;

namespace UnityEngine {
	/// <summary>
	/// Plain structs and a Mathf class stand in for Unity's vector, rotation, rectangle and colour
	/// types, each working on public float fields.
	/// </summary>
	public struct Vector2 {
		public float x;
		public float y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public override string ToString () {
			return string.Format(CultureInfo.InvariantCulture, "({0:F3}, {1:F3})", x, y);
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

		public static Vector3 zero {
			get { return new Vector3(); }
		}

		public static Vector3 forward {
			get { return new Vector3(0, 0, 1); }
		}

		public float magnitude {
			get { return (float)Math.Sqrt(x * x + y * y + z * z); }
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 v, float f) {
			return new Vector3(v.x * f, v.y * f, v.z * f);
		}

		public static Vector3 operator * (float f, Vector3 v) {
			return v * f;
		}

		public static Vector3 Cross (Vector3 a, Vector3 b) {
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) {
			return a + (b - a) * Mathf.Clamp(t, 0, 1);
		}

		public override string ToString () {
			return string.Format(CultureInfo.InvariantCulture, "({0:F3}, {1:F3}, {2:F3})", x, y, z);
		}
	}

	public struct Quaternion {
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity {
			get { return new Quaternion(0, 0, 0, 1); }
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v) {
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = 2 * Vector3.Cross(u, v);
			return v + q.w * t + Vector3.Cross(u, t);
		}

		public static Quaternion Inverse (Quaternion q) {
			return new Quaternion(-q.x, -q.y, -q.z, q.w);
		}

		static Quaternion AngleAxis (float angle, float x, float y, float z) {
			double half = angle * Math.PI / 360;
			float s = (float)Math.Sin(half);
			return new Quaternion(x * s, y * s, z * s, (float)Math.Cos(half));
		}

		// Unity's order: z first, then x, then y.
		public static Quaternion Euler (Vector3 e) {
			return AngleAxis(e.y, 0, 1, 0) * AngleAxis(e.x, 1, 0, 0) * AngleAxis(e.z, 0, 0, 1);
		}

		public Vector3 eulerAngles {
			get {
				double m01 = 2 * (x * y - w * z), m02 = 2 * (x * z + w * y), m00 = 1 - 2 * (y * y + z * z);
				double m10 = 2 * (x * y + w * z), m11 = 1 - 2 * (x * x + z * z), m12 = 2 * (y * z - w * x);
				double m22 = 1 - 2 * (x * x + y * y);
				double sx = Math.Max(-1, Math.Min(1, -m12));
				if (Math.Abs(sx) > 0.9999) {
					// Tipped a quarter turn about x: the turn about z shows in y.
					return Degrees(Math.Asin(sx), Math.Atan2(sx * m01, m00), 0);
				}
				return Degrees(Math.Asin(sx), Math.Atan2(m02, m22), Math.Atan2(m10, m11));
			}
		}

		static Vector3 Degrees (double x, double y, double z) {
			return new Vector3(Wrap(x), Wrap(y), Wrap(z));
		}

		static float Wrap (double radians) {
			float deg = (float)(radians * 180 / Math.PI);
			// Adding 0 turns -0 into 0.
			return deg < 0 ? deg + 360 : deg + 0;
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

		public bool Contains (Vector2 p) {
			return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
		}
	}

	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;

		public Color (float r, float g, float b, float a = 1) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color cyan {
			get { return new Color(0, 1, 1); }
		}

		public static Color white {
			get { return new Color(1, 1, 1); }
		}

		public override string ToString () {
			return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F2}, {1:F2}, {2:F2}, {3:F2})", r, g, b, a);
		}
	}

	public static class Mathf {
		public static float Clamp (float value, float min, float max) {
			return value < min ? min : value > max ? max : value;
		}

		// The shortest turn from current to target, in -180..180 degrees.
		public static float DeltaAngle (float current, float target) {
			// C#'s % keeps the sign of target minus current, so d starts in -360..360 before
			// folding; a difference of exactly -180 stays -180 here, where Unity's DeltaAngle
			// gives 180.
			float d = (target - current) % 360;
			return d > 180 ? d - 360 : d < -180 ? d + 360 : d;
		}
	}
}
