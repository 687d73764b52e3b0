// Stand-in for UnityEngine.Animation (legacy), AnimationState and AnimationClip: Play(name) runs a registered clip for its
// length as frames pass (advanced on Engine.OnFrame); nothing is animated.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationClip : Object
	{
		public float length { get; set; }
		public WrapMode wrapMode { get; set; }
	}

	// Serializable so that Instantiate gives a copy its own states (clip, name, speed, wrap mode; not playing).
	[Serializable]
	public class AnimationState
	{
		[SerializeField] AnimationClip m_Clip;
		[SerializeField] string m_Name;
		[SerializeField] float m_Speed = 1f;
		[SerializeField] WrapMode m_WrapMode;
		[NonSerialized] bool m_Enabled;
		[NonSerialized] float m_Time;
		public AnimationClip clip { get { return m_Clip; } internal set { m_Clip = value; } }
		public string name { get { return m_Name; } set { m_Name = value; } }
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public float time { get { return m_Time; } set { m_Time = value; } }
		public float speed { get { return m_Speed; } set { m_Speed = value; } }
		public WrapMode wrapMode { get { return m_WrapMode; } set { m_WrapMode = value; } }
		public float length { get { return m_Clip.length; } }
	}

	public sealed class Animation : Behaviour
	{
		static readonly HashSet<Animation> running = new HashSet<Animation>();
		static Animation()
		{
			Engine.OnFrame += Tick;
			Engine.OnReset += running.Clear;
		}

		readonly List<AnimationState> states = new List<AnimationState>();
		public WrapMode wrapMode;

		public void AddClip(AnimationClip clip, string newName)
		{
			states.RemoveAll(s => s.name == newName);
			states.Add(new AnimationState { clip = clip, name = newName, wrapMode = clip.wrapMode != WrapMode.Default ? clip.wrapMode : wrapMode });
		}
		public AnimationState this[string name] { get { return states.FirstOrDefault(s => s.name == name); } }
		public bool isPlaying { get { return states.Any(s => s.enabled); } }

		// Starts the named state (from its current time; a stopped state is at 0) and stops the others.
		public bool Play(string animation)
		{
			var st = this[animation];
			if (st == null)
			{
				Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			foreach (var s in states) if (s != st) { s.enabled = false; s.time = 0f; }
			st.enabled = true;
			running.Add(this);
			return true;
		}
		public void Stop() { foreach (var s in states) { s.enabled = false; s.time = 0f; } }
		public void Stop(string name) { var s = this[name]; if (s != null) { s.enabled = false; s.time = 0f; } }

		static void Tick()
		{
			foreach (var a in running.ToArray())
			{
				if (!a || !a.isPlaying) { running.Remove(a); continue; }
				if (!a.isActiveAndEnabled) continue;
				foreach (var s in a.states.Where(s => s.enabled))
				{
					s.time += Time.deltaTime * s.speed;
					if (s.wrapMode == WrapMode.Loop || s.wrapMode == WrapMode.PingPong || s.wrapMode == WrapMode.ClampForever) continue;
					if (s.time >= s.length) { s.enabled = false; s.time = 0f; }
				}
			}
		}
	}
}
