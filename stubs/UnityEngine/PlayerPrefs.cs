// Stand-in of the Unity engine: PlayerPrefs, kept in a JSON file (strings and ints) that survives a restart.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static string mPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Game", "PlayerPrefs.json");
		static Dictionary<string, object> prefs;

		// The file the prefs live in; setting it loads that file afresh (tests point it at a temporary file).
		public static string path
		{
			get { return mPath; }
			set { mPath = value; prefs = null; }
		}

		static Dictionary<string, object> Prefs
		{
			get
			{
				if (prefs == null)
				{
					prefs = new Dictionary<string, object>();
					if (File.Exists(mPath))
						foreach (JsonProperty p in JsonDocument.Parse(File.ReadAllText(mPath)).RootElement.EnumerateObject())
							prefs[p.Name] = p.Value.ValueKind == JsonValueKind.Number ? (object)p.Value.GetInt32() : p.Value.GetString();
				}
				return prefs;
			}
		}

		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }

		// As Unity: a key holding another type answers the default.
		public static string GetString(string key, string defaultValue = "")
		{
			object v;
			return Prefs.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}

		public static void SetString(string key, string value) { Prefs[key] = value ?? string.Empty; Save(); }

		public static void SetInt(string key, int value) { Prefs[key] = value; Save(); }

		public static void DeleteAll() { Prefs.Clear(); Save(); }

		public static void Save()
		{
			Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(mPath)));
			File.WriteAllText(mPath, JsonSerializer.Serialize(Prefs));
		}
	}
}
