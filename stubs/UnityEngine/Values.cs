// Stand-in for Unity's plain values and services: Vector3, Quaternion, Rect, Mathf, Random, Debug,
// Screen, ScreenOrientation, Texture (a name: missing art is a blank placeholder) and GUI (draws nothing
// here). Not Unity's code: only what the game's scripts call.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public override string ToString () { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z); }
	}

	public struct Quaternion
	{
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public static float Abs (float f) { return Math.Abs(f); }
		public static float Cos (float f) { return (float)Math.Cos(f); }
		public static float Sqrt (float f) { return (float)Math.Sqrt(f); }
		public static float Log10 (float f) { return (float)Math.Log10(f); }
		public static float Pow (float f, float p) { return (float)Math.Pow(f, p); }
		public static float Clamp01 (float value) { return Math.Max(0, Math.Min(1, value)); }
	}

	public static class Random
	{
		static System.Random generator = new System.Random(0);
		public static int seed { set { generator = new System.Random(value); } }
		public static float value { get { return (float)generator.NextDouble(); } }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine(message); }
		public static void LogException (Exception exception) { Console.WriteLine("Exception: " + exception); }
	}

	public enum ScreenOrientation { Unknown, Landscape = 3 }

	public static class Screen
	{
		internal static int sleep = -2;
		public static int width = 1024, height = 768;
		public static ScreenOrientation orientation = ScreenOrientation.Landscape;

		// -1 keeps the screen awake; the device's setting is shown as one line.
		public static int sleepTimeout {
			get { return sleep; }
			set { sleep = value; Console.WriteLine("[screen] sleep timeout " + value + (value == -1 ? ": never sleeps" : "")); }
		}
	}

	public class Texture : Object
	{
		public Texture (string name) { this.name = name; }
	}

	public static class GUI
	{
		public static void Label (Rect position, string text) { }
	}
}
