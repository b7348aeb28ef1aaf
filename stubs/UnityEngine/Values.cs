// Stand-in for Unity: the value types and maths helpers that the scripts call.
using System;

namespace UnityEngine
{
	public enum KeyCode { Escape = 27 }

	public struct Color
	{
		public float r, g, b, a;

		/// <summary>
		/// Unity's Color also has a three-argument constructor that sets alpha to 1. This stub has
		/// only the four-argument one.
		/// </summary>
		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white => new Color(1, 1, 1, 1);
	}

	public static class ColorUtility
	{
		/// <summary>
		/// "RRGGBBAA" in upper-case hex.
		/// </summary>
		public static string ToHtmlStringRGBA(Color color)
		{
			string hex = string.Empty;
			foreach (float channel in new[] { color.r, color.g, color.b, color.a })
			{
				hex += ((int)Math.Round(Mathf.Clamp(channel, 0, 1) * 255)).ToString("X2");
			}
			return hex;
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero => new Vector2(0, 0);

		public static implicit operator Vector3(Vector2 vector)
		{
			return new Vector3(vector.x, vector.y, 0);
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
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max)
		{
			return Math.Min(Math.Max(value, min), max);
		}
	}
}
