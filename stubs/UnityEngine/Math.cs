// A stand-in for Unity's engine, not Unity: the vector, rotation, noise and random members that the
// game's scripts call, with real arithmetic.
using System;

namespace UnityEngine
{
	/// <summary>
	/// No == or != is defined here, unlike Unity's Vector3, whose == counts vectors within a tiny
	/// distance as equal; code comparing vectors here can only use Equals.
	/// </summary>
	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3 (0, 0, 0);

		public static Vector3 one => new Vector3 (1, 1, 1);

		public static Vector3 up => new Vector3 (0, 1, 0);

		public static Vector3 right => new Vector3 (1, 0, 0);

		public static Vector3 forward => new Vector3 (0, 0, 1);

		public float magnitude => (float)Math.Sqrt (Dot (this, this));

		public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

		public static float Dot (Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

		internal static Vector3 Cross (Vector3 a, Vector3 b) => new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

		public static Vector3 ProjectOnPlane (Vector3 vector, Vector3 planeNormal)
		{
			float square = Dot (planeNormal, planeNormal);
			return square < 1e-10f ? vector : vector - planeNormal * (Dot (vector, planeNormal) / square);
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);

		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);

		public static Vector3 operator - (Vector3 a) => new Vector3 (-a.x, -a.y, -a.z);

		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);

		public static Vector3 operator * (float d, Vector3 a) => a * d;

		public static Vector3 operator / (Vector3 a, float d) => new Vector3 (a.x / d, a.y / d, a.z / d);

		public override string ToString () => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity => new Quaternion (0, 0, 0, 1);

		// In degrees, turned around z, then x, then y, as Unity does.
		public static Quaternion Euler (Vector3 euler) => AngleAxis (euler.y, Vector3.up) * AngleAxis (euler.x, Vector3.right) * AngleAxis (euler.z, Vector3.forward);

		public static Quaternion AngleAxis (float angle, Vector3 axis)
		{
			double half = angle * Math.PI / 360;
			Vector3 v = axis.normalized * (float)Math.Sin (half);
			return new Quaternion (v.x, v.y, v.z, (float)Math.Cos (half));
		}

		public static Quaternion FromToRotation (Vector3 fromDirection, Vector3 toDirection)
		{
			Vector3 a = fromDirection.normalized, b = toDirection.normalized;
			float w = 1 + Vector3.Dot (a, b);
			if (w < 1e-6f) // opposite directions: half a turn around an axis across them
				return AngleAxis (180, Vector3.Cross (a, Math.Abs (a.x) < 0.9f ? Vector3.right : Vector3.up));
			Vector3 axis = Vector3.Cross (a, b);
			float n = (float)Math.Sqrt (Vector3.Dot (axis, axis) + w * w);
			return new Quaternion (axis.x / n, axis.y / n, axis.z / n, w / n);
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion (
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3 (q.x, q.y, q.z);
			Vector3 t = Vector3.Cross (u, v) * 2;
			return v + t * q.w + Vector3.Cross (u, t);
		}
	}

	public static class Mathf
	{
		/// <summary>
		/// Math.Clamp throws ArgumentException when min is above max, unlike Unity's Mathf.Clamp,
		/// which compares with min and then max without throwing.
		/// </summary>
		public static float Clamp (float value, float min, float max) => Math.Clamp (value, min, max);

		public static float Min (float a, float b) => Math.Min (a, b);

		public static float Max (float a, float b) => Math.Max (a, b);

		// Gradient noise: each whole point gets a unit gradient from a hash of the point, the four around
		// (x, y) are blended smoothly, and the result, within about ±0.71, is scaled into 0..1.
		public static float PerlinNoise (float x, float y)
		{
			int ix = (int)Math.Floor (x), iy = (int)Math.Floor (y);
			float fx = x - ix, fy = y - iy, u = Fade (fx);
			float bottom = Lerp (Corner (ix, iy, fx, fy), Corner (ix + 1, iy, fx - 1, fy), u);
			float top = Lerp (Corner (ix, iy + 1, fx, fy - 1), Corner (ix + 1, iy + 1, fx - 1, fy - 1), u);
			return 0.5f + Lerp (bottom, top, Fade (fy)) * 0.7071f;
		}

		static float Fade (float t) => t * t * t * (t * (t * 6 - 15) + 10);

		static float Lerp (float a, float b, float t) => a + (b - a) * t;

		static float Corner (int ix, int iy, float dx, float dy)
		{
			uint h = (uint)ix * 73856093u ^ (uint)iy * 19349663u;
			h = (h ^ h >> 15) * 2246822519u;
			double angle = (h ^ h >> 13) % 256 * Math.PI / 128;
			return (float)(Math.Cos (angle) * dx + Math.Sin (angle) * dy);
		}
	}

	public static class Random
	{
		static System.Random generator = new System.Random ();

		// Leaves out max.
		public static int Range (int min, int max) => generator.Next (min, max);

		// Takes both ends.
		public static float Range (float min, float max) => min + (max - min) * (generator.Next ((1 << 24) + 1) / 16777216f);

		public static Vector3 onUnitSphere
		{
			get {
				Vector3 v;
				do
					v = new Vector3 (Range (-1f, 1f), Range (-1f, 1f), Range (-1f, 1f));
				while (v.magnitude > 1 || v.magnitude < 1e-3f);
				return v.normalized;
			}
		}
	}
}
