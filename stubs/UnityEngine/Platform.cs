// Stand-in for UnityEngine.Debug, Application, Screen, QualitySettings (full screen and quality kept in a file under persistentDataPath)
// and Resources (files under Resources.Root).
using System;
using System.IO;

namespace UnityEngine
{
	public static class Debug
	{
		/// <summary>
		/// Messages go to the process's standard error with a plain text prefix, not to Unity's
		/// console and player log, and no stack trace or context object is kept.
		/// </summary>
		public static void Log(object message) => Console.Error.WriteLine(message);
		public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);
		public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
		public static void LogException(Exception exception) => Console.Error.WriteLine("Exception: " + exception);
	}

	public static class Application
	{
		static string data, persistent, streaming;
		static bool quitting, cancelled, again;
		public static string dataPath { get => data ?? Path.Combine(Directory.GetCurrentDirectory(), "Data"); set => data = value; }
		public static string persistentDataPath { get => persistent ?? Path.Combine(Directory.GetCurrentDirectory(), "PersistentData"); set => persistent = value; }
		public static string streamingAssetsPath { get => streaming ?? dataPath + "/StreamingAssets"; set => streaming = value; }

		/// <summary>Sends OnApplicationQuit to every MonoBehaviour; unless one calls CancelQuit, Engine.Quitting becomes true.</summary>
		public static void Quit()
		{
			// a Quit asked for during OnApplicationQuit is a new request, taken when this one is cancelled
			if (quitting) { again = true; return; }
			do
			{
				quitting = true; cancelled = again = false;
				try { foreach (var o in Engine.FindAll(typeof(MonoBehaviour))) { var b = (Behaviour)o; if (b.awoken && !b.destroyed) Engine.Send(b, "OnApplicationQuit"); } }
				finally { quitting = false; }
				if (!cancelled) { Engine.Quitting = true; return; }
			} while (again);
		}
		public static void CancelQuit() => cancelled = true;
		public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
		internal static void ResetQuit() { quitting = cancelled = again = false; }
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1280;
		public static int height { get; private set; } = 720;
		/// <summary>
		/// Reading or setting full screen only reads or rewrites the kept file and no window
		/// changes mode, unlike Unity, where setting it switches the display mode.
		/// </summary>
		public static bool fullScreen { get => QualitySettings.Kept()[0] == 1; set => QualitySettings.Keep(0, value ? 1 : 0); }
		public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; fullScreen = fullscreen; }
	}

	public static class QualitySettings
	{
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) => Keep(1, index);
		public static int GetQualityLevel() => Kept()[1];

		// As Unity's player does, full screen and the quality level are kept between runs: "fullScreen level" in a file
		// under the current persistentDataPath (defaults 0 3 without one).
		static string KeptFile => Path.Combine(Application.persistentDataPath, "screen.txt");
		internal static int[] Kept() => File.Exists(KeptFile) ? Array.ConvertAll(File.ReadAllText(KeptFile).Split(' '), int.Parse) : new[] { 0, 3 };
		internal static void Keep(int i, int value)
		{
			var kept = Kept();
			kept[i] = value;
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(KeptFile, string.Join(" ", kept));
		}
	}

	public static class Resources
	{
		static string root;
		/// <summary>Folder searched by Load (default Application.dataPath + "/Resources").</summary>
		public static string Root { get => root ?? Application.dataPath + "/Resources"; set => root = value; }

		public static Object Load(string path) => Load(path, typeof(Object));
		public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
		public static Object Load(string path, Type type)
		{
			var full = Path.Combine(Root, path);
			var dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir)) return null;
			var files = Directory.GetFiles(dir, Path.GetFileName(full) + ".*");
			Array.Sort(files, StringComparer.Ordinal);
			foreach (var f in files)
			{
				var o = FromFile(f, type);
				if (o != null && type.IsInstanceOfType(o)) { o.name = Path.GetFileName(path); return o; }
			}
			return null;
		}
		static Object FromFile(string file, Type type)
		{
			switch (Path.GetExtension(file).ToLowerInvariant())
			{
				case ".txt": case ".bytes": case ".csv": case ".xml": case ".json":
					return new TextAsset(File.ReadAllBytes(file));
				case ".png":
					var tex = new Texture2D(2, 2);
					if (!tex.LoadImage(File.ReadAllBytes(file))) return null;
					return type == typeof(Sprite) ? Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(.5f, .5f)) : tex;
				case ".wav": case ".ogg": case ".mp3":
					return AudioClip.FromFile(file);
			}
			return null;
		}
	}
}
