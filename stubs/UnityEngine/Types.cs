// Stand-in of the Unity engine, not the engine: values, time, input, settings and the static
// services that the scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	}

	public struct Quaternion
	{
		public static Quaternion identity => new Quaternion();
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public enum KeyCode { Space, Escape }
	public enum TextAnchor { UpperLeft }

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>();
		internal static bool s_Click;
		public static Vector3 mousePosition;
		public static bool GetKeyDown(KeyCode key) => s_Keys.Contains(key);
		public static bool GetMouseButtonDown(int button) => button == 0 && s_Click;
	}

	public static class Random
	{
		static System.Random s_Random = new System.Random();
		public static void InitState(int seed) => s_Random = new System.Random(seed);
		public static int Range(int min, int max) => s_Random.Next(min, max);
		public static float Range(float min, float max) => min + (float)s_Random.NextDouble() * (max - min);
	}

	public static class Application
	{
		internal static bool s_Quit;
		public static int targetFrameRate = -1;

		public static void Quit()
		{
			s_Quit = true;
			Engine.Print("quit");
		}

		/// <summary>
		/// This only prints the address, unlike Unity, which opens it in the system's browser.
		/// </summary>
		public static void OpenURL(string url) => Engine.Print("open " + url);
	}

	public static class QualitySettings
	{
		public static int vSyncCount = 1;
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.Print(message.ToString());
	}

	public static class Screen
	{
		/// <summary>
		/// These are fixed at 1280 by 720 here, unlike Unity, where they report the current screen
		/// or window size.
		/// </summary>
		public static int width = 1280, height = 720;
	}

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public TextAnchor alignment;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	public static class GUI
	{
		static string s_Text;

		public static void Label(Rect position, string text, GUIStyle style)
		{
			// Position and style are ignored here, and a line is printed only when the text
			// changes, unlike Unity, which draws the label in that rectangle with that style on
			// every call.
			if (text != s_Text)
				Engine.Print("label " + (s_Text = text));
		}
	}

	/// <summary>
	/// Kept in a small file of key=value lines, so that values saved survive a restart of the program.
	/// </summary>
	public static class PlayerPrefs
	{
		static string s_Path = "PlayerPrefs.txt";
		static Dictionary<string, int> s_Values = Read();

		public static int GetInt(string key, int defaultValue = 0) => s_Values.TryGetValue(key, out var v) ? v : defaultValue;
		public static void SetInt(string key, int value) => s_Values[key] = value;
		public static void Save() => File.WriteAllLines(s_Path, s_Values.Select(p => p.Key + "=" + p.Value));

		/// <summary>
		/// Host call: reads the values anew from the file at path, as a new start of the program does.
		/// </summary>
		public static void Load(string path)
		{
			s_Path = path;
			s_Values = Read();
		}

		static Dictionary<string, int> Read() => File.Exists(s_Path)
			? File.ReadAllLines(s_Path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
			: new Dictionary<string, int>();
	}
}
