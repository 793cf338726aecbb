// A stand-in for the Unity engine: the value types and maths the game's scripts use.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3 (Vector2 v)
		{
			return new Vector3 (v.x, v.y);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public static Vector3 zero { get { return new Vector3 (); } }

		public Vector3 (float x, float y, float z = 0)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d)
		{
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}

		public static float Distance (Vector3 a, Vector3 b)
		{
			var d = a - b;
			return (float)Math.Sqrt (d.x * d.x + d.y * d.y + d.z * d.z);
		}

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t)
		{
			return a + (b - a) * Math.Clamp (t, 0f, 1f);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color operator + (Color x, Color y)
		{
			return new Color (x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a);
		}

		public static Color operator - (Color x, Color y)
		{
			return new Color (x.r - y.r, x.g - y.g, x.b - y.b, x.a - y.a);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class Mathf
	{
		public static float Lerp (float a, float b, float t)
		{
			return a + (b - a) * Math.Clamp (t, 0f, 1f);
		}

		public static int RoundToInt (float f)
		{
			return (int)Math.Round (f);
		}
	}

	public static class Random
	{
		/// <summary>
		/// Seeded once by System.Random with no way to reseed, where Unity's Random can be seeded
		/// with InitState.
		/// </summary>
		static readonly System.Random random = new System.Random ();

		// From min up to, not including, max.
		public static int Range (int min, int max)
		{
			return random.Next (min, max);
		}
	}
}
