// Stand-in for the Unity engine's value types and math helpers (Vector2, Vector3, Quaternion, Color,
// Rect, Mathf, Random, gravity): not Unity itself, only what the game's scripts and the stand-ins use.
// Rotations in this 2D game are about z only, so a Quaternion keeps just that angle.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero
		{
			get { return new Vector2(0, 0); }
		}

		public float magnitude
		{
			get { return (float)Math.Sqrt(x * x + y * y); }
		}

		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

		public override string ToString()
		{
			return string.Format("({0:F2}, {1:F2})", x, y);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero
		{
			get { return new Vector3(0, 0, 0); }
		}

		public float magnitude
		{
			get { return (float)Math.Sqrt(x * x + y * y + z * z); }
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

		public static float Distance(Vector3 a, Vector3 b)
		{
			return (a - b).magnitude;
		}

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 toTarget = target - current;
			float distance = toTarget.magnitude;
			return distance <= maxDistanceDelta || distance == 0 ? target : current + toTarget / distance * maxDistanceDelta;
		}

		public override string ToString()
		{
			return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	/// <summary>
	/// Holds only a z angle in degrees, unlike Unity's four-component quaternion. Euler drops any x
	/// or y turn, and multiplying a vector rotates it in the xy-plane only. With deg 90, (1, 0, 0)
	/// comes out as about (0, 1, 0).
	/// </summary>
	public struct Quaternion
	{
		internal float deg;

		public static Quaternion identity
		{
			get { return new Quaternion(); }
		}

		public static Quaternion Euler(Vector3 euler)
		{
			return new Quaternion { deg = euler.z };
		}

		public Vector3 eulerAngles
		{
			get { return new Vector3(0, 0, (deg % 360 + 360) % 360); }
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			double r = q.deg * Math.PI / 180;
			float c = (float)Math.Cos(r), s = (float)Math.Sin(r);
			return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	/// <summary>
	/// Has no members in this stub, unlike Unity's Matrix4x4, which has sixteen elements and
	/// transform methods.
	/// </summary>
	public struct Matrix4x4
	{
	}

	public static class Mathf
	{
		public const float Rad2Deg = (float)(180 / Math.PI);
		public const float Deg2Rad = (float)(Math.PI / 180);

		public static float Floor(float f) => (float)Math.Floor(f);
		public static int CeilToInt(float f) => (int)Math.Ceiling(f);
		public static float Abs(float f) => Math.Abs(f);
		public static float Sqrt(float f) => (float)Math.Sqrt(f);
		public static float Sin(float f) => (float)Math.Sin(f);
		public static float Cos(float f) => (float)Math.Cos(f);
		public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
		public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
		public static float Clamp01(float value) => Clamp(value, 0, 1);
	}

	public static class Random
	{
		static readonly System.Random generator = new System.Random();

		// The upper bound is excluded.
		public static int Range(int min, int max)
		{
			return generator.Next(min, max);
		}
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
	}
}
