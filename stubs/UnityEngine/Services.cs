// Stand-in for the Unity engine (not Unity itself): the static engine services the scripts call,
// kept in memory and played by EngineHost.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message, Object context = null) { Write(LogType.Log, message); }
		public static void LogWarning(object message, Object context = null) { Write(LogType.Warning, message); }
		public static void LogError(object message, Object context = null) { Write(LogType.Error, message); }

		public static void LogException(Exception exception, Object context = null)
		{
			Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace);
		}

		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f)
		{
			EngineHost.lines.Add(new DrawnLine { start = start, end = end, color = color, duration = duration });
		}

		private static void Write(LogType type, object message, string stackTrace = "")
		{
			string condition = message == null ? "Null" : message.ToString();
			Console.WriteLine("[" + type + "] " + condition);
			Application.RaiseLog(condition, stackTrace, type);
		}
	}

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		public static event LogCallback logMessageReceived;

		public static RuntimePlatform platform { get { return EngineHost.platform; } }

		public static int targetFrameRate = -1;

		/// <summary>Sends OnApplicationQuit and marks the player as quitting.</summary>
		public static void Quit()
		{
			EngineHost.SendApplicationMessage("OnApplicationQuit");
			EngineHost.isQuitting = true;
		}

		internal static void RaiseLog(string condition, string stackTrace, LogType type)
		{
			LogCallback handler = logMessageReceived;
			if (handler != null) handler(condition, stackTrace, type);
		}

		internal static void ClearLogHandlers() { logMessageReceived = null; }
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; internal set; }
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public static class QualitySettings
	{
		internal static int level;

		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) { level = index; }
	}

	public static class Screen
	{
		public static int width { get { return EngineHost.screenWidth; } }
		public static int height { get { return EngineHost.screenHeight; } }
	}

	public static class Random
	{
		private static readonly System.Random _random = new System.Random();

		/// <summary>max is excluded.</summary>
		public static int Range(int min, int max) { return min >= max ? min : _random.Next(min, max); }

		/// <summary>
		/// Here the result never reaches max, because NextDouble stays below 1. Unity's float Range
		/// counts both ends as inclusive.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)_random.NextDouble() * (max - min); }
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> prefs = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0)
		{
			int value;
			return prefs.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void DeleteAll() { prefs.Clear(); }
		/// <summary>
		/// Does nothing: prefs live only in the dictionary above for the run, while Unity writes
		/// them to disk.
		/// </summary>
		public static void Save() { }
	}

	public static class Input
	{
		public static bool GetKey(KeyCode key) { return EngineHost.heldKeys.Contains(key); }
	}

	public class GUI
	{
		public static GUISkin skin;
		public static Color color = Color.white;
		public static bool enabled = true;

		/// <summary>
		/// The position is ignored here. A button counts as pressed only when EngineHost.Button
		/// returns true for its text.
		/// </summary>
		public static bool Button(Rect position, string text) { return EngineHost.Button(text); }
	}

	public static class GUILayout
	{
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static void FlexibleSpace() { }
		public static void Box(string text, GUIStyle style) { EngineHost.Box(text); }
		public static bool Button(string text) { return EngineHost.Button(text); }
	}
}
