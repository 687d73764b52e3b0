// Stand-in for Unity's player loop (stand-in only: UnityEngine.Engine, driven by the host) and for UnityEngine.Time, YieldInstruction,
// WaitForSeconds, WaitForEndOfFrame and Coroutine.
// Messages (Awake, OnEnable, Start, FixedUpdate, Update, OnDisable, OnDestroy, OnApplicationQuit) are found by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>Raised every frame after Update and the coroutines (tweens, audio advance here).</summary>
		public static event Action OnFrame;
		/// <summary>Raised by Reset so static state owners clear themselves.</summary>
		public static event Action OnReset;
		/// <summary>True after Application.Quit ran and nothing called Application.CancelQuit.</summary>
		public static bool Quitting { get; internal set; }

		internal static int loading;
		static readonly List<GameObject> all = new List<GameObject>();
		static readonly List<Component> pending = new List<Component>();
		static readonly List<Object> doomed = new List<Object>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Runs one frame of the player loop.</summary>
		public static void Frame()
		{
			Time.Advance();
			Input.BeginFrame();
			SceneManager.ApplyPending();
			foreach (var b in Live(false)) if (!b.started && IsLive(b)) { b.started = true; Send(b, "Start"); }
			// FixedUpdate runs exactly once per frame, just before Update, whereas Unity runs it
			// as many times as fixed steps fit into the elapsed time, so zero, one or several
			// times a frame.
			foreach (var b in Live(true)) if (IsLive(b)) Send(b, "FixedUpdate");
			// No LateUpdate message is sent here, whereas Unity calls LateUpdate after Update and
			// the yield-null coroutines of each frame.
			foreach (var b in Live(true)) if (IsLive(b)) Send(b, "Update");
			Coroutine.Resume(false);
			OnFrame?.Invoke();
			Coroutine.Resume(true);
			var due = doomed.ToArray();
			doomed.Clear();
			foreach (var o in due) DestroyNow(o);
			Input.EndFrame();
		}

		/// <summary>Runs frames for that long of game time.</summary>
		public static void Run(float seconds)
		{
			int n = (int)Math.Ceiling(seconds / Time.step - 1e-3);
			for (int i = 0; i < n; i++) Frame();
		}

		/// <summary>Destroys every object and clears scenes, time, input and queued work.</summary>
		public static void Reset()
		{
			loading = 0;
			foreach (var g in all.ToArray()) if (!g.destroyed && g.tr.parentField == null) DestroyNow(g);
			all.Clear(); pending.Clear(); doomed.Clear();
			Coroutine.Clear(); SceneManager.ResetScenes(); Time.ResetTime(); Input.ResetInput();
			Application.ResetQuit(); Quitting = false;
			OnReset?.Invoke();
		}

		static List<Behaviour> Live(bool started)
		{
			var l = new List<Behaviour>();
			foreach (var g in all.ToArray())
				if (g.activeInHierarchy) foreach (var c in g.components) if (c is Behaviour b && b.enabledState && (!started || b.started)) l.Add(b);
			return l;
		}
		static bool IsLive(Behaviour b) => !b.destroyed && b.enabledState && b.go.activeInHierarchy;

		internal static void Send(Behaviour b, string message)
		{
			var t = b.GetType();
			if (!methods.TryGetValue((t, message), out var m))
			{
				for (var k = t; m == null && k != null && k != typeof(Behaviour); k = k.BaseType)
					m = k.GetMethod(message, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				methods[(t, message)] = m;
			}
			if (m == null) return;
			// Any message that returns an IEnumerator is started as a coroutine here, whereas
			// Unity runs Start that way but not Awake or Update.
			try { if (m.Invoke(b, null) is IEnumerator e && b is MonoBehaviour mb) mb.StartCoroutine(e); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
		}

		internal static void Register(GameObject g) { all.Add(g); g.sceneHandle = SceneManager.CreationHandle; }
		internal static GameObject[] Objects() => all.ToArray();
		internal static List<Object> FindAll(Type t)
		{
			var l = new List<Object>();
			foreach (var g in all)
			{
				if (!g.activeInHierarchy) continue;
				if (t.IsInstanceOfType(g)) l.Add(g);
				foreach (var c in g.components) if (t.IsInstanceOfType(c)) l.Add(c);
			}
			return l;
		}

		// a component was added: Awake/OnEnable now, or after the running load
		internal static void Added(Component c)
		{
			if (loading > 0) pending.Add(c);
			else if (c is Behaviour b) Wake(b);
		}
		internal static void Wake(Behaviour b)
		{
			if (loading > 0 || b.destroyed || !b.go.activeInHierarchy) return;
			if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
			if (b.enabled && !b.enabledState && !b.destroyed && b.go.activeInHierarchy) { b.enabledState = true; Send(b, "OnEnable"); }
		}
		internal static void Activate(GameObject g)
		{
			if (loading > 0 || !g.activeInHierarchy) return;
			foreach (var c in g.components.ToArray()) if (c is Behaviour b && b.go == g) Wake(b);
			foreach (var t in g.tr.children.ToArray()) Activate(t.go);
		}
		internal static void Deactivate(GameObject g)
		{
			foreach (var c in g.components.ToArray())
				if (c is Behaviour b)
				{
					if (b.enabledState) { b.enabledState = false; Send(b, "OnDisable"); }
					if (b is MonoBehaviour mb) Coroutine.StopAll(mb);
				}
			foreach (var t in g.tr.children.ToArray()) if (t.go.activeSelfField) Deactivate(t.go);
		}
		internal static void EnabledChanged(Behaviour b)
		{
			if (loading > 0 || b.go == null || !b.awoken || !b.go.activeInHierarchy) return;
			if (b.enabled && !b.enabledState) { b.enabledState = true; Send(b, "OnEnable"); }
			else if (!b.enabled && b.enabledState) { b.enabledState = false; Send(b, "OnDisable"); }
		}

		// runs build as a load: no Awake inside; then serialization defaults, then Awake/OnEnable for everything made
		internal static void Load(Action build)
		{
			loading++;
			try { build(); }
			catch (Exception e) { Debug.LogException(e); }
			finally { loading--; }
			if (loading > 0) return;
			var made = pending.ToArray(); pending.Clear();
			foreach (var c in made) if (!c.destroyed) Serialization.ApplyDefaults(c);
			foreach (var g in all.ToArray()) if (g.tr.parentField == null) Activate(g);
		}

		internal static void QueueDestroy(Object o) { if ((object)o != null) doomed.Add(o); }
		internal static void DestroyNow(Object o)
		{
			if ((object)o == null || o.destroyed) return;
			switch (o)
			{
				case GameObject g:
					if (g.activeInHierarchy) Deactivate(g);
					g.tr.parentField?.children.Remove(g.tr);
					Kill(g);
					break;
				case Transform _:
					Debug.LogError("Destroying the transform component is not permitted.");
					break;
				case Component c:
					if (c is Behaviour b)
					{
						if (b.enabledState) { b.enabledState = false; Send(b, "OnDisable"); }
						if (b is MonoBehaviour mb) Coroutine.StopAll(mb);
						if (b.awoken) Send(b, "OnDestroy");
					}
					c.go.components.Remove(c);
					c.destroyed = true;
					break;
				default:
					o.destroyed = true;
					break;
			}
		}
		static void Kill(GameObject g)
		{
			foreach (var t in g.tr.children.ToArray()) Kill(t.go);
			foreach (var c in g.components.ToArray())
			{
				if (c is Behaviour b)
				{
					if (b is MonoBehaviour mb) Coroutine.StopAll(mb);
					if (b.awoken) Send(b, "OnDestroy");
				}
				c.destroyed = true;
			}
			g.destroyed = true;
			all.Remove(g);
		}

		internal static void DontDestroy(Object o)
		{
			var g = o as GameObject ?? (o as Component)?.go;
			if ((object)g == null) return;
			if (g.tr.parentField != null) { Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects."); return; }
			g.sceneHandle = SceneManager.DontDestroyHandle;
		}
	}

	public static class Time
	{
		internal const float step = 1f / 60f;
		internal static double timeD;
		/// <summary>
		/// Every frame is exactly 1/60 s of game time here, so deltaTime never changes, whereas
		/// Unity measures each frame's real duration.
		/// </summary>
		public static float deltaTime => step;
		public static float time => (float)timeD;
		public static int frameCount { get; private set; }
		internal static void Advance() { frameCount++; timeD += step; }
		internal static void ResetTime() { frameCount = 0; timeD = 0; }
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	/// <summary>A running coroutine: a stack of enumerators (nested IEnumerators run inside it) and what it waits on.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		IEnumerator root;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		object wait; int frame; double until;
		internal bool done;
		static readonly List<Coroutine> live = new List<Coroutine>();

		internal static Coroutine Start(MonoBehaviour mb, IEnumerator e)
		{
			if (e == null) throw new NullReferenceException("routine is null");
			if (mb.go == null || !mb.go.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!"); return null; }
			var c = new Coroutine { owner = mb, root = e };
			c.stack.Push(e);
			live.Add(c);
			c.Step();
			return c;
		}
		void Step()
		{
			while (!done && stack.Count > 0)
			{
				var top = stack.Peek(); bool more;
				try { more = top.MoveNext(); }
				catch (Exception ex) { Debug.LogException(ex); Finish(); return; }
				if (done) return;
				if (!more) { stack.Pop(); continue; }
				var y = top.Current;
				if (y is IEnumerator n) { stack.Push(n); continue; }
				if (y is Coroutine c && c.done) continue;
				wait = y; frame = Time.frameCount;
				if (y is WaitForSeconds w) until = Time.timeD + w.seconds;
				return;
			}
			Finish();
			foreach (var c in live.ToArray()) if (!c.done && c.wait == this) c.Step();
		}
		internal void Finish() { done = true; stack.Clear(); }
		bool Ready(bool endOfFrame)
		{
			switch (wait)
			{
				case WaitForEndOfFrame _: return endOfFrame;
				case Coroutine c: return !endOfFrame && c.done;
				case AsyncOperation a: return !endOfFrame && a.isDone;
				case WaitForSeconds _: return !endOfFrame && Time.frameCount > frame && Time.timeD >= until - 1e-6;
				default: return !endOfFrame && Time.frameCount > frame;
			}
		}
		internal static void Resume(bool endOfFrame)
		{
			foreach (var c in live.ToArray())
			{
				if (c.done) continue;
				if (!c.owner || !c.owner.go.activeInHierarchy) { c.Finish(); continue; }
				if (c.Ready(endOfFrame)) c.Step();
			}
			live.RemoveAll(c => c.done);
		}
		internal static void Stop(MonoBehaviour mb, IEnumerator e) { foreach (var c in live) if (c.owner == mb && c.root == e) c.Finish(); }
		internal static void StopAll(MonoBehaviour mb) { foreach (var c in live) if (c.owner == mb) c.Finish(); }
		internal static void Clear() { foreach (var c in live) c.Finish(); live.Clear(); }
	}
}
