// Stand-in for UnityEngine's PlayerPrefs, Debug, Application and Screen: a tiny own replacement; no Unity here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	// Kept in memory and in PlayerPrefs.json inside Application.persistentDataPath.
	public static class PlayerPrefs
	{
		private class Store
		{
			public Dictionary<string, int> Int { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> Float { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> String { get; set; } = new Dictionary<string, string>();
		}

		private static Store store;
		private static string loadedFrom;

		private static Store Data
		{
			get
			{
				string dir = Application.persistentDataPath;
				if (store == null || loadedFrom != dir)
				{
					string file = Path.Combine(dir, "PlayerPrefs.json");
					store = File.Exists(file) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(file)) : new Store();
					loadedFrom = dir;
				}
				return store;
			}
		}

		private static void Remove(string key)
		{
			Data.Int.Remove(key);
			Data.Float.Remove(key);
			Data.String.Remove(key);
		}

		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue) => Data.Int.TryGetValue(key, out int v) ? v : defaultValue;
		public static void SetInt(string key, int value) { Remove(key); Data.Int[key] = value; }

		public static float GetFloat(string key) => GetFloat(key, 0f);
		public static float GetFloat(string key, float defaultValue) => Data.Float.TryGetValue(key, out float v) ? v : defaultValue;
		public static void SetFloat(string key, float value) { Remove(key); Data.Float[key] = value; }

		public static string GetString(string key) => GetString(key, "");
		public static string GetString(string key, string defaultValue) => Data.String.TryGetValue(key, out string v) ? v : defaultValue;
		public static void SetString(string key, string value) { Remove(key); Data.String[key] = value; }

		private static string saved;
		private static readonly JsonSerializerOptions indented = new JsonSerializerOptions { WriteIndented = true };

		// The file is written only when its text changes (scripts save every frame).
		public static void Save()
		{
			string text = JsonSerializer.Serialize(Data, indented);
			if (text == saved && File.Exists(Path.Combine(loadedFrom, "PlayerPrefs.json"))) return;
			File.WriteAllText(Path.Combine(loadedFrom, "PlayerPrefs.json"), text);
			saved = text;
		}
	}

	// Appends to Player.log in Application.persistentDataPath, as a player does.
	public static class Debug
	{
		public static void Log(object message) => Write(message);
		public static void LogError(object message) => Write(message);

		private static void Write(object message) =>
			File.AppendAllText(Path.Combine(Application.persistentDataPath, "Player.log"),
				(message == null ? "Null" : message.ToString()) + Environment.NewLine);
	}

	public static class Application
	{
		private static string dataPath;

		// Default: GameData in the current directory; the folder is created when used.
		public static string persistentDataPath
		{
			get
			{
				if (dataPath == null)
				{
					dataPath = Path.Combine(Directory.GetCurrentDirectory(), "GameData");
					Directory.CreateDirectory(dataPath);
				}
				return dataPath;
			}
			// Settable here, unlike Unity, where it is read-only. PlayerPrefs reloads from the new
			// folder on its next access.
			set { dataPath = value; Directory.CreateDirectory(value); }
		}

		public static int targetFrameRate { get; set; } = -1;

		public static event Action quitting;

		public static void OpenURL(string url) => Console.Out.WriteLine("open " + url);

		/// <summary>
		/// Only raises quitting and the process keeps running, unlike Unity, which also ends the
		/// player.
		/// </summary>
		public static void Quit() => quitting?.Invoke();
	}

	public static class Screen
	{
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;

		/// <summary>
		/// fullscreen is ignored, and the size changes at once rather than at the end of the frame
		/// as in Unity.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}
}
