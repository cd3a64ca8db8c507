// Stand-in of the Unity engine: Resources, reading text assets from the project's Resources folder and the prefabs Scenes builds; other assets are blank placeholders (missing art).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static string mFolder;
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		// The Resources folder: Resources/ beside Game.csproj, looked for upwards from the program and the current directory.
		internal static string folder
		{
			get
			{
				if (mFolder == null)
					mFolder = FindFolder(AppContext.BaseDirectory) ?? FindFolder(Directory.GetCurrentDirectory()) ?? "Resources";
				return mFolder;
			}
		}

		static string FindFolder(string dir)
		{
			for (DirectoryInfo d = new DirectoryInfo(dir); d != null; d = d.Parent)
				if (File.Exists(Path.Combine(d.FullName, "Game.csproj")))
					return Path.Combine(d.FullName, "Resources");
			return null;
		}

		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = systemTypeInstance.FullName + ":" + path;
			Object o;
			if (loaded.TryGetValue(key, out o) && o != null)
				return o;
			o = Asset(path, systemTypeInstance);
			if (o != null)
				loaded[key] = o;
			return o;
		}

		// A text asset from the folder (any extension), or null if there is none; a prefab carrying the game's components as Scenes
		// builds it; another type is a blank placeholder named after the asset.
		static Object Asset(string path, Type type)
		{
			if (type.IsAssignableFrom(typeof(TextAsset)))
			{
				string dir = Path.Combine(folder, Path.GetDirectoryName(path));
				string[] files = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*") : new string[0];
				if (files.Length > 0)
					return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(files[0]) };
				if (type == typeof(TextAsset))
					return null;
			}
			GameObject prefab = type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type) ? global::Scenes.Prefab(path) : null;
			if (prefab != null)
				return typeof(Component).IsAssignableFrom(type) ? prefab.GetComponent(type.Name) : prefab;
			return Placeholder(Path.GetFileName(path), type);
		}

		// Missing art: a prefab (GameObject, or the component asked for on one) or a blank asset of the asked type.
		internal static Object Placeholder(string name, Type type)
		{
			if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				GameObject go = GameObject.NewAsset(name);
				if (typeof(Component).IsAssignableFrom(type))
					return go.GetComponent(type.Name) ?? go.AddComponent(type);
				return go;
			}
			Object o = (Object)Activator.CreateInstance(type, true);
			o.name = name;
			return o;
		}

		public static void UnloadAsset(Object assetToUnload)
		{
			foreach (KeyValuePair<string, Object> p in new List<KeyValuePair<string, Object>>(loaded))
				if (ReferenceEquals(p.Value, assetToUnload))
					loaded.Remove(p.Key);
		}
	}
}
