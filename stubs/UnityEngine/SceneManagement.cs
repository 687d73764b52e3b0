// Stand-in for UnityEngine.SceneManagement (SceneManager, Scene, LoadSceneMode) and UnityEngine.AsyncOperation.
// A scene is built by a builder the host registers with SceneManager.AddBuilder; loads apply at the start of the next frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
		public bool allowSceneActivation { get; set; } = true;
		internal void Complete() { progress = 1f; isDone = true; }
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		internal Scene(int handle) { this.handle = handle; }
		readonly int handle;
		public string name => SceneManager.NameOf(handle);
	}

	public static class SceneManager
	{
		internal const int DontDestroyHandle = -1;
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly List<(int handle, string name)> scenes = new List<(int, string)>();
		static readonly List<(string name, LoadSceneMode mode, AsyncOperation op)> pending = new List<(string, LoadSceneMode, AsyncOperation)>();
		static int next = 1, active, creating;

		static SceneManager() { ResetScenes(); }

		/// <summary>Host: registers the builder that creates the objects of a scene.</summary>
		public static void AddBuilder(string sceneName, Action build) => builders[sceneName] = build;

		public static int sceneCount => scenes.Count;
		public static Scene GetSceneAt(int index) => new Scene(scenes[index].handle);
		public static Scene GetActiveScene() => new Scene(active);

		public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
		public static void LoadScene(string sceneName, LoadSceneMode mode) => Queue(sceneName, mode, null);
		public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { var op = new AsyncOperation(); return Queue(sceneName, mode, op) ? op : null; }
		static bool Queue(string name, LoadSceneMode mode, AsyncOperation op)
		{
			if (name == null || !builders.ContainsKey(name)) { Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded."); return false; }
			pending.Add((name, mode, op));
			return true;
		}

		internal static void ApplyPending()
		{
			while (pending.Count > 0)
			{
				var p = pending[0];
				if (p.op != null && !p.op.allowSceneActivation) { p.op.progress = 0.9f; return; }
				pending.RemoveAt(0);
				Load(p.name, p.mode);
				p.op?.Complete();
			}
		}
		static void Load(string name, LoadSceneMode mode)
		{
			if (mode == LoadSceneMode.Single)
			{
				foreach (var g in Engine.Objects())
					if (!g.destroyed && g.tr.parentField == null && g.sceneHandle != DontDestroyHandle) Engine.DestroyNow(g);
				scenes.Clear();
			}
			int h = next++;
			scenes.Add((h, name));
			if (mode == LoadSceneMode.Single || !IsLoaded(active)) active = h;
			creating = h;
			// The scene's objects come from the builder registered with AddBuilder and run inside
			// Engine.Load, not from a built scene asset as in Unity; the creating handle is
			// cleared even if the builder throws.
			Engine.Load(() => { try { builders[name](); } finally { creating = 0; } });
		}

		internal static int CreationHandle => creating != 0 ? creating : active;
		internal static string NameOf(int handle)
		{
			if (handle == DontDestroyHandle) return "DontDestroyOnLoad";
			foreach (var s in scenes) if (s.handle == handle) return s.name;
			return null;
		}
		internal static bool IsLoaded(int handle) => scenes.Exists(s => s.handle == handle);
		internal static void ResetScenes()
		{
			scenes.Clear(); pending.Clear(); creating = 0;
			active = next++;
			scenes.Add((active, ""));
		}
	}
}
