// Stand-in for Unity: application, time, input, log, assets and resources, as the scripts call them.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Application
	{
		public static string version => "1.0";

		/// <summary>
		/// The folder that UNITY_PERSISTENT_DATA_PATH names, else the user's one for this app.
		/// </summary>
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH")
					?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "unity3d", "PlantEN");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		/// <summary>
		/// There is no browser here: the address goes to the log.
		/// </summary>
		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL " + url);
		}

		public static void Quit()
		{
			Engine.QuitRequested = true;
		}
	}

	/// <summary>
	/// Game time: it advances by the step the host gives each frame, scaled by timeScale.
	/// </summary>
	public static class Time
	{
		public static float time { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key)
		{
			return Engine.keysDown.Contains(key);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Engine.Log.Add(message.ToString());
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class Sprite : Object
	{
		public Sprite(string name)
		{
			this.name = name;
		}
	}

	public class AudioClip : Object
	{
		public AudioClip(string name)
		{
			this.name = name;
		}
	}

	public class TextAsset : Object
	{
		public TextAsset(string name, string text)
		{
			this.name = name;
			this.text = text;
		}

		public string text { get; }
	}

	/// <summary>
	/// Files come from the Resources folder beside the program; prefabs are the registered ones.
	/// </summary>
	public static class Resources
	{
		private static string Folder => Path.Combine(AppContext.BaseDirectory, "Resources");

		public static Object Load(string path)
		{
			return Engine.Prefab(path);
		}

		public static T Load<T>(string path) where T : Object
		{
			string file = Path.Combine(Folder, path + ".txt");
			if (typeof(T) == typeof(TextAsset) && File.Exists(file))
			{
				return (T)(Object)new TextAsset(path, File.ReadAllText(file));
			}
			return Load(path) as T;
		}

		/// <summary>
		/// One Sprite per image file in the folder, in name order, named after the file.
		/// </summary>
		public static T[] LoadAll<T>(string path) where T : Sprite
		{
			string folder = Path.Combine(Folder, path);
			if (!Directory.Exists(folder))
			{
				return new T[0];
			}
			return Directory.GetFiles(folder).OrderBy(file => file, StringComparer.Ordinal)
				.Select(file => (T)new Sprite(Path.GetFileNameWithoutExtension(file))).ToArray();
		}
	}
}
