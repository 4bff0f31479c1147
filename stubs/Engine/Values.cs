// Stand-in for the Unity engine's plain values and attributes (UnityEngine): vectors, colours, rects, maths, screen.
using System;

namespace UnityEngine
{
	public record struct Vector2(float x, float y)
	{
		public float magnitude => MathF.Sqrt(x * x + y * y);
		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
	}

	public record struct Vector3(float x, float y, float z)
	{
		public static Vector3 forward => new Vector3(0, 0, 1);
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : new Vector3();
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public override string ToString() => FormattableString.Invariant($"({x}, {y}, {z})");
	}

	public record struct Color(float r, float g, float b, float a)
	{
		public static Color white => new Color(1, 1, 1, 1);
		public static Color red => new Color(1, 0, 0, 1);
	}

	public record struct Color32(byte r, byte g, byte b, byte a);

	public record struct Rect(float x, float y, float width, float height);

	public static class Mathf
	{
		public static float Abs(float f) => Math.Abs(f);
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Screen
	{
		/// <summary>
		/// This stub fixes the screen at 1280 by 720, while Unity reports the real screen or window
		/// size.
		/// </summary>
		public static int width => 1280;
		public static int height => 720;
	}

	public class RequireComponent : Attribute
	{
		public RequireComponent(Type type) { }
	}

	public class ExecuteInEditMode : Attribute { }

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
