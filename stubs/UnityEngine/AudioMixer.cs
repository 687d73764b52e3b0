// Stand-in for UnityEngine.Audio.AudioMixer and AudioMixerGroup: exposed parameter values are kept
// (SetFloat/GetFloat); groups are found by path. No mixing.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		readonly Dictionary<string, float> m_Values = new Dictionary<string, float>();
		readonly List<AudioMixerGroup> m_Groups = new List<AudioMixerGroup>();

		/// <summary>Stand-in only: a mixer with groups given by path, e.g. ("Master", "Master/Bgm").</summary>
		public AudioMixer(params string[] groupPaths)
		{
			foreach (var p in groupPaths)
				m_Groups.Add(new AudioMixerGroup { name = p.Substring(p.LastIndexOf('/') + 1), path = p, audioMixer = this });
		}

		public bool SetFloat(string name, float value) { m_Values[name] = value; return true; }
		// An exposed parameter that was never set reads as 0.
		public bool GetFloat(string name, out float value) { m_Values.TryGetValue(name, out value); return true; }
		public AudioMixerGroup[] FindMatchingGroups(string subPath) { return m_Groups.Where(g => g.path.Contains(subPath)).ToArray(); }
	}

	public class AudioMixerGroup : Object
	{
		internal string path = "";
		public AudioMixer audioMixer { get; internal set; }
	}
}
