// Stand-in for UnityEngine.AudioSource: no sound, but a playing source stays playing for its clip's length as frames pass
// (advanced on Engine.OnFrame; loop wraps), with pause and delay.
using System;
using System.Collections.Generic;
using UnityEngine.Audio;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		static readonly HashSet<AudioSource> active = new HashSet<AudioSource>();
		static AudioSource()
		{
			Engine.OnFrame += Tick;
			Engine.OnReset += active.Clear;
		}

		[SerializeField] float m_Volume = 1f;
		public AudioClip clip;
		public bool loop;
		public AudioMixerGroup outputAudioMixerGroup;
		public float volume { get { return m_Volume; } set { m_Volume = Math.Clamp(value, 0f, 1f); } }

		float m_Time, m_Delay;
		bool m_Playing, m_Paused;

		// Only sources in the ticking set play (a copy made by Instantiate does not).
		public bool isPlaying { get { return active.Contains(this) && m_Playing && !m_Paused; } }
		public float time
		{
			get { return m_Time; }
			set { m_Time = Math.Clamp(value, 0f, clip != null ? clip.length : 0f); }
		}

		// Starts at time (0 unless set while stopped); a playing source restarts.
		public void Play() { PlayDelayed(0f); }
		public void PlayDelayed(float delay)
		{
			if (!isActiveAndEnabled) { Debug.LogWarning("Can not play a disabled audio source"); return; }
			if (clip == null) return;
			if (isPlaying) m_Time = 0f;
			m_Playing = true;
			m_Paused = false;
			m_Delay = delay;
			active.Add(this);
		}
		public void Stop() { m_Playing = m_Paused = false; m_Time = m_Delay = 0f; }
		public void Pause() { m_Paused = true; }

		static void Tick()
		{
			float dt = Time.deltaTime;
			foreach (var s in new List<AudioSource>(active))
			{
				if (!s || !s.isActiveAndEnabled) { if (s) s.Stop(); active.Remove(s); continue; }
				if (!s.m_Playing) { active.Remove(s); continue; }
				if (s.m_Paused) continue;
				if (s.m_Delay > 0f) { s.m_Delay -= dt; continue; }
				float len = s.clip != null ? s.clip.length : 0f;
				s.m_Time += dt;
				if (s.m_Time >= len)
				{
					if (s.loop && len > 0f) s.m_Time %= len;
					else { s.m_Playing = false; s.m_Time = 0f; }
				}
			}
		}
	}
}
