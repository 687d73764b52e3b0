// Stand-in for UnityEngine.AudioSource: no sound, but a playing source stays playing for its clip's length as frames pass
// (advanced on Engine.OnFrame at its pitch; loop wraps), with pause, delay and one-shots.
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

		[SerializeField] float m_Volume = 1f, m_Pitch = 1f;
		public AudioClip clip;
		public bool loop, mute, playOnAwake = true;
		public AudioMixerGroup outputAudioMixerGroup;
		public float volume { get { return m_Volume; } set { m_Volume = Math.Clamp(value, 0f, 1f); } }
		public float pitch { get { return m_Pitch; } set { m_Pitch = value; } }

		float m_Time, m_Delay;
		bool m_Playing, m_Paused;
		readonly List<float> m_Shots = new List<float>();

		// Only sources in the ticking set play (a copy made by Instantiate does not).
		public bool isPlaying { get { return active.Contains(this) && (m_Playing || m_Shots.Count > 0) && !m_Paused; } }
		public float time
		{
			get { return m_Time; }
			set { m_Time = Math.Clamp(value, 0f, clip != null ? clip.length : 0f); }
		}
		public int timeSamples
		{
			get { return clip != null ? (int)(m_Time * clip.frequency) : 0; }
			set { time = clip != null && clip.frequency > 0 ? (float)value / clip.frequency : 0f; }
		}

		bool CanPlay()
		{
			if (isActiveAndEnabled) return true;
			Debug.LogWarning("Can not play a disabled audio source");
			return false;
		}
		// Starts at time (0 unless set while stopped); a playing source restarts.
		public void Play() { PlayDelayed(0f); }
		public void PlayDelayed(float delay)
		{
			if (!CanPlay() || clip == null) return;
			if (isPlaying) m_Time = 0f;
			m_Playing = true;
			m_Paused = false;
			m_Delay = delay;
			active.Add(this);
		}
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip == null) { Debug.LogWarning("PlayOneShot was called with a null AudioClip."); return; }
			if (!CanPlay()) return;
			m_Shots.Add(clip.length);
			active.Add(this);
		}
		public void Stop() { m_Playing = m_Paused = false; m_Time = m_Delay = 0f; m_Shots.Clear(); }
		public void Pause() { m_Paused = true; }
		public void UnPause() { m_Paused = false; }

		static void Tick()
		{
			float dt = Time.deltaTime;
			foreach (var s in new List<AudioSource>(active))
			{
				if (!s || !s.isActiveAndEnabled) { if (s) s.Stop(); active.Remove(s); continue; }
				if (s.m_Paused) continue;
				float step = dt * Math.Abs(s.m_Pitch);
				for (int i = s.m_Shots.Count - 1; i >= 0; i--) if ((s.m_Shots[i] -= step) <= 0f) s.m_Shots.RemoveAt(i);
				if (s.m_Playing)
				{
					if (s.m_Delay > 0f) s.m_Delay -= dt;
					else
					{
						float len = s.clip != null ? s.clip.length : 0f;
						s.m_Time += step;
						if (s.m_Time >= len)
						{
							if (s.loop && len > 0f) s.m_Time %= len;
							else { s.m_Playing = false; s.m_Time = 0f; }
						}
					}
				}
				if (!s.m_Playing && s.m_Shots.Count == 0) active.Remove(s);
			}
		}
	}
}
