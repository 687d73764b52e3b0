// Stand-in for UnityEngine.Animation (legacy), AnimationState and AnimationClip: Play(name) plays the component's clip of that
// name (its inspector list) for the clip's length as frames pass (advanced on Engine.OnFrame); nothing is animated.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		[SerializeField] float m_Length;
		public float length { get { return m_Length; } }
	}

	public class AnimationState
	{
		internal AnimationState(AnimationClip clip) { this.clip = clip; }
		public AnimationClip clip { get; }
	}

	public sealed class Animation : Behaviour
	{
		static readonly HashSet<Animation> running = new HashSet<Animation>();
		static Animation()
		{
			Engine.OnFrame += Tick;
			Engine.OnReset += running.Clear;
		}

		[SerializeField] AnimationClip[] m_Animations;
		AnimationClip m_Playing;
		float m_Time;

		// The state of the clip named name; null when the component has no such clip.
		public AnimationState this[string name]
		{
			get { var c = m_Animations.FirstOrDefault(a => a && a.name == name); return c ? new AnimationState(c) : null; }
		}
		public bool isPlaying { get { return m_Playing; } }

		// Plays the named clip from its start (a clip already playing goes on) and stops any other.
		public bool Play(string animation)
		{
			var st = this[animation];
			if (st == null)
			{
				Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			if (m_Playing != st.clip) { m_Playing = st.clip; m_Time = 0f; }
			running.Add(this);
			return true;
		}
		public void Stop() { m_Playing = null; }

		static void Tick()
		{
			foreach (var a in running.ToArray())
			{
				if (!a || !a.m_Playing) { running.Remove(a); continue; }
				if (a.isActiveAndEnabled && (a.m_Time += Time.deltaTime) >= a.m_Playing.length) a.m_Playing = null;
			}
		}
	}
}
