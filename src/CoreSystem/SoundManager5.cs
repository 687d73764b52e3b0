namespace CoreSystem {

using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;


/// <summary>
/// Scene-independent sound player. Every channel is an AudioSource on this object, made on first
/// use and keyed "kind:name"; a channel replaces its own clip. Clips load by path through
/// binaryLoad, except the AudioClip forms.
/// </summary>
[AddComponentMenu("Core/SoundManager5")]
public class SoundManager5 : MonoBehaviour {

	public static SoundManager5 Instance { get; private set; }

	//	mixer groups (OptionVolumeControl sets their volumes)
	[SerializeField] AudioMixerGroup m_BgmGroup;
	[SerializeField] AudioMixerGroup m_SystemGroup;
	[SerializeField] AudioMixerGroup m_FxGroup;
	[SerializeField] AudioMixerGroup m_VoiceGroup;
	[SerializeField] AudioMixerGroup[] m_SubVoiceGroups = new AudioMixerGroup[20];		//	"voice1/" .. "voice20/" = v01 .. v20
	[SerializeField] AudioMixerGroup m_TestGroup;

	/// <summary>
	/// Fade used when the scenario stops or changes the BGM.
	/// </summary>
	public float fadeTime = 1.0f;

	public BgmControl bgm;

	Dictionary<string, AudioSource> m_sources = new Dictionary<string, AudioSource>();
	Coroutine m_bgmFade;

	//=============================================================================
	public class BgmControl {
		public AudioSource source;
		public string file = string.Empty;		//	scenario path now playing, "" when none
		bool m_pause;

		public BgmControl(AudioSource s) {
			source = s;
		}
		/// <summary>
		/// Progress 0..1; 1 once a track has played to its end, 0 with no track.
		/// </summary>
		public float PlayPar() {
			if (source.clip == null) return 0f;
			if (!source.isPlaying && !m_pause) return 1f;
			return source.time / source.clip.length;
		}
		public void Pause() {
			source.Pause();
			m_pause = true;
		}
		public void Play(AudioClip clip, bool loop, float par) {
			source.Stop();
			source.volume = 1f;
			source.clip = clip;
			source.loop = loop;
			m_pause = false;
			if (clip != null) {
				source.time = par * clip.length;
				source.Play();
			}
		}
	}

	//=============================================================================
	void Awake() {
		//	one manager survives scene loads; a later copy removes itself
		if (Instance != null && Instance != this) {
			Destroy(gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(gameObject);
		bgm = new BgmControl(gameObject.AddComponent<AudioSource>());
		bgm.source.outputAudioMixerGroup = m_BgmGroup;
	}

	AudioSource Play(string key, AudioMixerGroup group, AudioClip clip, float delay, bool loop) {
		AudioSource src;
		if (!m_sources.TryGetValue(key, out src)) {
			src = m_sources[key] = gameObject.AddComponent<AudioSource>();
		}
		src.Stop();
		src.clip = clip;
		src.loop = loop;
		src.outputAudioMixerGroup = group;
		if (clip != null) src.PlayDelayed(delay);
		return src;
	}

	//	stops every channel whose key starts with head ("" = all but the BGM)
	void Stop(string head) {
		foreach (var s in m_sources) {
			if (s.Key.StartsWith(head)) s.Value.Stop();
		}
	}

	//=============================================================================
	// Voice
	//=============================================================================
	/// <summary>
	/// "voice/x" goes to the voice group, "voiceN/x" to subvoice N. A next voice runs on its own
	/// channel and survives StopVoiceCheck; scenario false (log replay) plays apart from the
	/// scenario voice that IsVoicePlay reports.
	/// </summary>
	public void PlayVoice(string file, bool next, bool scenario) {
		string dr = Path.GetDirectoryName(file);
		int n;
		var group = int.TryParse(dr.Substring(System.Math.Min(5, dr.Length)), out n) ? m_SubVoiceGroups[n - 1] : m_VoiceGroup;
		Play("voice:" + (scenario ? (next ? "next" : "main") : "log"), group, binaryLoad.Load<AudioClip>(file), 0f, false);
	}
	public bool IsVoicePlay() {
		AudioSource src;
		return m_sources.TryGetValue("voice:main", out src) && src.isPlaying;
	}
	public void StopVoice() {
		Stop("voice:");
	}
	public void StopVoiceCheck(bool voiceCut) {
		if (voiceCut) {
			Stop("voice:main");
			Stop("voice:log");
		}
	}

	//=============================================================================
	// Sound / Atoms / System / Test
	//=============================================================================
	public void PlaySound(string key, string file, float delay, binaryLoad.LoadType md = binaryLoad.LoadType.Auto) {
		Play("se:" + key, m_FxGroup, binaryLoad.Load<AudioClip>(file, md), delay, false);
	}
	public void StopSound() {
		Stop("se:");
	}
	public void StopSoundAll() {
		Stop("se:");
		Stop("sys:");
	}
	public void PlayAtoms(string file) {
		Play("atoms:", m_FxGroup, binaryLoad.Load<AudioClip>(file), 0f, true);
	}
	public void StopAtoms() {
		Stop("atoms:");
	}
	public void PlaySystem(string key, AudioClip clip, float delay = 0f) {
		Play("sys:" + key, m_SystemGroup, clip, delay, false);
	}
	public void PlayTest(AudioClip clip) {
		Play("test:", m_TestGroup, clip, 0f, false);
	}
	public void StopTest() {
		Stop("test:");
	}
	public void StopAll() {
		StopBgm();
		Stop("");
	}
	public void StopAllwoBgm() {
		Stop("");
	}

	//=============================================================================
	// BGM
	//=============================================================================
	void BgmSet(AudioClip clip, bool loop, float par) {
		if (m_bgmFade != null) StopCoroutine(m_bgmFade);
		m_bgmFade = null;
		bgm.Play(clip, loop, par);
	}

	//	fades the playing track out over t seconds, then plays clip (null = stays stopped)
	IEnumerator BgmFade(AudioClip clip, float t) {
		float v = bgm.source.volume;
		for (float f = 0; f < t && bgm.source.isPlaying; f += Time.deltaTime) {
			bgm.source.volume = v * (1f - f / t);
			yield return null;
		}
		m_bgmFade = null;
		BgmSet(clip, true, 0f);
	}

	void BgmFadeTo(AudioClip clip, float t) {
		if (m_bgmFade != null) StopCoroutine(m_bgmFade);
		m_bgmFade = StartCoroutine(BgmFade(clip, t));
	}

	public void PlayBgm(AudioClip clip) {
		bgm.file = string.Empty;
		BgmSet(clip, true, 0f);
	}
	/// <summary>
	/// Plays the track once from startPar (0..1) of its length.
	/// </summary>
	public void PlayBgm(string file, float startPar) {
		bgm.file = file;
		BgmSet(binaryLoad.Load<AudioClip>(file), false, startPar);
	}
	/// <summary>
	/// Resumes the paused track from par (0..1) of its length.
	/// </summary>
	public void PlayPauseBgm(float par) {
		BgmSet(bgm.source.clip, bgm.source.loop, par);
	}
	public void StopBgm() {
		bgm.file = string.Empty;
		BgmSet(null, false, 0f);
	}
	public void StopBgmFadeCut(float t) {
		bgm.file = string.Empty;
		BgmFadeTo(null, t);
	}
	public void SetFadeOutPlayBgm(float t) {
		StopBgmFadeCut(t);
	}

	/// <summary>
	/// Scenario value: "" keeps the BGM, "Stop"/"stop" stops it, the playing path keeps playing,
	/// another path changes to that track (looped), fading the old one out first.
	/// </summary>
	public void StopPlayBgm(string file) {
		StopPlayBgm(file, fadeTime);
	}
	/// <summary>
	/// The same while skipping, without fades.
	/// </summary>
	public void StopPlayBgmSkip(string file) {
		StopPlayBgm(file, 0f);
	}
	void StopPlayBgm(string file, float fade) {
		if (file == string.Empty || file == bgm.file) return;
		bgm.file = (file == "Stop" || file == "stop") ? string.Empty : file;
		var clip = bgm.file == string.Empty ? null : binaryLoad.Load<AudioClip>(bgm.file);
		if (fade > 0f) {
			BgmFadeTo(clip, fade);
		} else {
			BgmSet(clip, true, 0f);
		}
	}

}// end of class

}// end of namespace
