// Stand-in for the engine (UnityEngine): Application, Debug and PlayerPrefs (kept in a file in persistentDataPath).
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		IPhonePlayer = 8,
		Android = 11
	}

	public static class Application
	{
		/// <summary>The platform the game runs on: Android here; a test may set it (not settable in the engine itself).</summary>
		public static RuntimePlatform platform = RuntimePlatform.Android;

		static string s_persistentDataPath;

		/// <summary>The save folder; the host sets it (not settable in the engine itself).</summary>
		public static string persistentDataPath
		{
			get
			{
				if (s_persistentDataPath == null)
				{
					s_persistentDataPath = Path.Combine(Path.GetTempPath(), "unity-standin-data");
				}
				return s_persistentDataPath;
			}
			set { s_persistentDataPath = value; }
		}

		/// <summary>Host: true once the game has called Quit.</summary>
		public static bool quitRequested { get; private set; }

		public static void Quit()
		{
			quitRequested = true;
		}

		internal static void Reset()
		{
			quitRequested = false;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void Log(object message, Object context) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
	}

	public static class PlayerPrefs
	{
		sealed class Store
		{
			public Dictionary<string, int> ints = new Dictionary<string, int>();
			public Dictionary<string, string> strings = new Dictionary<string, string>();
		}

		static Store s_store;
		static string s_loadedFrom;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Store Prefs
		{
			get
			{
				string path = FilePath;
				if (s_store == null || s_loadedFrom != path)
				{
					s_loadedFrom = path;
					s_store = File.Exists(path) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(path)) : new Store();
				}
				return s_store;
			}
		}

		public static bool HasKey(string key) { return Prefs.ints.ContainsKey(key) || Prefs.strings.ContainsKey(key); }

		public static void DeleteKey(string key)
		{
			Prefs.ints.Remove(key);
			Prefs.strings.Remove(key);
		}

		public static void SetInt(string key, int value)
		{
			DeleteKey(key);
			Prefs.ints[key] = value;
		}

		public static void SetString(string key, string value)
		{
			DeleteKey(key);
			Prefs.strings[key] = value;
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			int v;
			return Prefs.ints.TryGetValue(key, out v) ? v : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			string v;
			return Prefs.strings.TryGetValue(key, out v) ? v : defaultValue;
		}

		/// <summary>Writes the prefs to their file (the engine also does so on quit and when going to the background).</summary>
		public static void Save()
		{
			if (s_store == null)
			{
				return;
			}
			Directory.CreateDirectory(Path.GetDirectoryName(s_loadedFrom));
			File.WriteAllText(s_loadedFrom, JsonConvert.SerializeObject(s_store, Formatting.Indented));
		}

		/// <summary>Host/tests: forget what is in memory; the file is read again on next use.</summary>
		internal static void Reset()
		{
			s_store = null;
			s_loadedFrom = null;
		}
	}
}
