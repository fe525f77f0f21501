// Stand-in for Unity's value types and static services (Vector3, Color, Mathf, Time, Debug, Input, Application, Resources).
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		internal static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		internal static Vector3 Divide(Vector3 a, Vector3 b) { return new Vector3(a.x / b.x, a.y / b.y, a.z / b.z); }
		public override string ToString() { return string.Format("({0:0.###}, {1:0.###}, {2:0.###})", x, y, z); }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color black { get { return new Color(0f, 0f, 0f); } }
		public static Color green { get { return new Color(0f, 1f, 0f); } }
		public static Color blue { get { return new Color(0f, 0f, 1f); } }
		public static Color red { get { return new Color(1f, 0f, 0f); } }
		public static Color white { get { return new Color(1f, 1f, 1f); } }
		public override string ToString() { return string.Format("RGBA({0:0.###}, {1:0.###}, {2:0.###}, {3:0.###})", r, g, b, a); }
	}

	public enum KeyCode { R }

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	public class WaitForSeconds
	{
		internal float mSeconds;
		public WaitForSeconds(float seconds) { mSeconds = seconds; }
	}

	public static class Mathf
	{
		public static float PingPong(float t, float length)
		{
			float cycle = t % (length * 2f);
			return length - Math.Abs(cycle - length);
		}
	}

	public static class Time
	{
		/// <summary>
		/// Time advances a fixed 1/60 s per frame, whatever real time passes, whereas Unity's time
		/// follows real frame durations.
		/// </summary>
		public static float time { get { return Engine.mFrame / 60f; } }
		public static float smoothDeltaTime { get { return 1f / 60f; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
	}

	public static class Input
	{
		static float Value(System.Collections.Generic.Dictionary<string, float> table, string name) { float value; table.TryGetValue(name, out value); return value; }
		public static float GetAxis(string axisName) { return Value(Engine.mInput, axisName); }
		public static bool GetButtonDown(string buttonName) { return Value(Engine.mInput, buttonName) > 0f && Value(Engine.mLast, buttonName) == 0f; }
		/// <summary>
		/// Keys are read as buttons of the same name, so "hold R" drives KeyCode.R.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) { return GetButtonDown(key.ToString()); }
		public static bool GetKeyUp(KeyCode key) { return Value(Engine.mInput, key.ToString()) == 0f && Value(Engine.mLast, key.ToString()) > 0f; }
	}

	public static class Application
	{
		public static string loadedLevelName;

		public static void Quit() { Engine.HasQuit = true; }

		public static void LoadLevelAdditive(string name)
		{
			// The scene is built during this call, whereas Unity completes a scene load only in a
			// following frame.
			loadedLevelName = name;
			Engine.LoadScene(name);
		}
	}

	public static class Resources
	{
		public static Object Load(string path) { return Engine.Load(path); }
	}
}
