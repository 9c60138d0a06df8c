/*
 * Stand-in for the Unity engine, not the engine itself: the plain value types as the scripts use
 * them.
 */
using System;

namespace UnityEngine {

	public struct Vector2 {

		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {

		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		/// <summary>
		/// Any index but 0 or 1 gives z here, while Unity throws outside 0 to 2.
		/// </summary>
		internal float this[int i] {
			get { return i == 0 ? x : i == 1 ? y : z; }
		}

		public float magnitude {
			get { return MathF.Sqrt(x * x + y * y + z * z); }
		}

		/// <summary>
		/// A zero vector gives NaN here, while Unity returns a zero vector when the magnitude is
		/// tiny.
		/// </summary>
		public Vector3 normalized {
			get { return this * (1f / magnitude); }
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}
	}

	// Nothing reads a rotation back, so none is kept.
	public struct Quaternion {

		public static Quaternion identity {
			get { return new Quaternion(0f, 0f, 0f, 1f); }
		}

		public Quaternion(float x, float y, float z, float w) {
		}
	}

	public struct Rect {

		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		internal bool Contains(Vector2 p) {
			return x <= p.x && p.x < x + width && y <= p.y && p.y < y + height;
		}
	}

	public struct Color {

		public float r, g, b, a;

		public static Color white {
			get { return new Color(1f, 1f, 1f); }
		}

		public static Color black {
			get { return new Color(0f, 0f, 0f); }
		}

		public Color(float r, float g, float b) : this(r, g, b, 1f) {
		}

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Mathf {

		public static float Lerp(float a, float b, float t) {
			return a + (b - a) * Math.Clamp(t, 0f, 1f);
		}
	}

	public enum TextAnchor { UpperLeft, UpperCenter }

	public enum TextureFormat { RGB24 }
}
