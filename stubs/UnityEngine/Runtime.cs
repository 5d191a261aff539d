// Stand-in for Unity's engine (UnityEngine): time, input, level loading and PlayerPrefs (kept in memory).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public enum KeyCode
	{
		None = 0,
		Escape = 27
	}

	public static class Input
	{
		internal static KeyCode[] keysDown = new KeyCode[0];

		/// <summary>True in the frame in which the key was pressed.</summary>
		public static bool GetKeyDown(KeyCode key)
		{
			return Array.IndexOf(keysDown, key) >= 0;
		}
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }

		/// <summary>There is no editor here: scripts only run in the frame loop.</summary>
		public static bool isPlaying { get { return true; } }

		/// <summary>Destroys every object that DontDestroyOnLoad does not keep; the level's scene is not built.</summary>
		public static void LoadLevel(int index)
		{
			loadedLevel = index;
			foreach (GameObject go in Engine.objects.ToArray())
			{
				if (go.transform.parent == null && !go.keepOnLoad)
					Engine.DestroyNow(go);
			}
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		static T Get<T>(string key, T defaultValue)
		{
			object value;
			return prefs.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
		}

		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static void SetString(string key, string value) { prefs[key] = value; }

		public static void DeleteAll()
		{
			prefs.Clear();
		}
	}

	public class WaitForEndOfFrame
	{
	}
}
