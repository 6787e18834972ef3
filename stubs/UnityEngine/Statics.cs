// Stand-in for the Unity engine: application, screen, time, input, saved preferences, logging and
// gizmos. The host (EngineHost) sets what the device would.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static int targetFrameRate = 60;
		public static bool isEditor { get; internal set; }
		/// <summary>
		/// Always true here; in the Unity editor it is false outside play mode.
		/// </summary>
		public static bool isPlaying { get { return true; } }
		/// <summary>
		/// Fixed here: WindowsEditor when the host sets isEditor, else Android, whatever machine
		/// runs it, whereas Unity reports the real platform.
		/// </summary>
		public static RuntimePlatform platform { get { return isEditor ? RuntimePlatform.WindowsEditor : RuntimePlatform.Android; } }

		// A 1 x 1 transparent PNG: the stand-in renders nothing.
		internal static readonly byte[] blankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII=");

		/// <summary>
		/// Only prints the address, where Unity hands it to the device to open.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("[Device] open " + url); }

		public static void LoadLevel(string name) { EngineHost.pendingLevel = name; }

		public static void CaptureScreenshot(string filename, int superSize)
		{
			File.WriteAllBytes(filename, blankPng);
			Console.WriteLine("[Device] screenshot " + filename);
		}
	}

	public enum RuntimePlatform { WindowsEditor, IPhonePlayer, Android }

	public static class QualitySettings
	{
		public static int antiAliasing;
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 960;
		public static int height { get; internal set; } = 640;
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale = 1;
		internal static int frameCount;
	}

	public enum KeyCode
	{
		None = 0,
		Escape = 27,
	}

	// One pointer: the first touch, as the engine reports it through the mouse calls.
	public static class Input
	{
		internal static bool held, wasHeld;
		internal static HashSet<KeyCode> pressedKeys = new HashSet<KeyCode>(), releasedKeys = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; internal set; }
		public static int touchCount { get { return held ? 1 : 0; } }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && held && !wasHeld; }
		internal static bool released { get { return !held && wasHeld; } }
		public static bool GetKeyUp(KeyCode key) { return releasedKeys.Contains(key); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
	}

	public static class Gizmos
	{
		public static Color color;
		// The lines drawn in the current frame, with their colours.
		public static List<KeyValuePair<Color, Vector3[]>> lines = new List<KeyValuePair<Color, Vector3[]>>();
		public static void DrawLine(Vector3 from, Vector3 to) { lines.Add(new KeyValuePair<Color, Vector3[]>(color, new[] { from, to })); }
	}

	public static class WWW
	{
		public static string EscapeURL(string s) { return System.Net.WebUtility.UrlEncode(s); }
	}

	// Kept in memory; Save writes them to the file the host names, read back when it is named.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs = new Dictionary<string, object>();
		static string file;

		internal static void Use(string path)
		{
			file = path;
			prefs.Clear();
			if(path == null || !File.Exists(path))
				return;
			foreach(string line in File.ReadAllLines(path))
			{
				string[] p = line.Split('\t');
				prefs[p[1]] = p[0] == "int" ? int.Parse(p[2], CultureInfo.InvariantCulture) : p[0] == "float" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)p[2];
			}
		}

		public static void Save()
		{
			if(file == null)
				return;
			List<string> lines = new List<string>();
			foreach(KeyValuePair<string, object> p in prefs)
				lines.Add((p.Value is int ? "int" : p.Value is float ? "float" : "string") + "\t" + p.Key + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture));
			File.WriteAllLines(file, lines);
		}

		static T Get<T>(string key, T defaultValue)
		{
			object v;
			return prefs.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}

		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { prefs.Remove(key); }
	}
}
