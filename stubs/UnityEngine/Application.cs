// Stands in for the Unity engine: Application, PlayerPrefs, Screen and Input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Application
	{
		// The host sets the data folder.
		public static string persistentDataPath { get; set; }

		// Build index of the current scene, or -1 for a scene the host did not register.
		public static int loadedLevel { get { return EngineHost._sceneNames.IndexOf(EngineHost.sceneName); } }

		// There is no browser, so the URL is written out.
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }

		// The load happens at the end of the frame.
		public static void LoadLevel(string name) { EngineHost._pendingScene = name; }

		public static void LoadLevel(int index) { LoadLevel(EngineHost._sceneNames[index]); }

		public static void LoadLevelAsync(string name) { LoadLevel(name); }
	}

	// Kept in PlayerPrefs.txt in the data folder, one key=value a line.
	public static class PlayerPrefs
	{
		private static string _path;
		private static Dictionary<string, string> _values;

		private static Dictionary<string, string> Values
		{
			get
			{
				string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
				if (path != _path)
				{
					_path = path;
					_values = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
				}
				return _values;
			}
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static string GetString(string key, string defaultValue = "")
		{
			string value;
			return Values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			int value;
			return int.TryParse(GetString(key, null), out value) ? value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value;
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(_path, _values.Select(p => p.Key + "=" + p.Value));
		}

		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1024;

		public static int height { get; private set; } = 768;

		public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
	}

	// Holds what the host set for the current frame.
	public static class Input
	{
		internal static readonly HashSet<KeyCode> _keysDown = new HashSet<KeyCode>();
		internal static readonly bool[] _mouseDown = new bool[3];

		public static string inputString { get; internal set; } = string.Empty;

		public static bool GetKeyDown(KeyCode key) { return _keysDown.Contains(key); }

		public static bool GetMouseButtonDown(int button) { return _mouseDown[button]; }
	}
}
