// Stand-in for UnityEngine.AudioClip: name and length only (no sound). FromFile (stand-in only) reads the length from a WAV header;
// other files get length 0.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public int samples { get; private set; }
		public int frequency { get; private set; }
		public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }

		/// <summary>Stand-in only: a clip named after the file (without extension) with the file's length.</summary>
		public static AudioClip FromFile(string file)
		{
			byte[] d = File.ReadAllBytes(file);
			var c = new AudioClip { name = Path.GetFileNameWithoutExtension(file) };
			if (Tag(d, 0, "RIFF") && Tag(d, 8, "WAVE"))
			{
				int blockAlign = 0;
				for (int p = 12; p + 8 <= d.Length; p += 8 + BitConverter.ToInt32(d, p + 4) + (BitConverter.ToInt32(d, p + 4) & 1))
				{
					if (Tag(d, p, "fmt ")) { c.frequency = BitConverter.ToInt32(d, p + 12); blockAlign = BitConverter.ToInt16(d, p + 20); }
					else if (Tag(d, p, "data") && blockAlign > 0) { c.samples = Math.Min(BitConverter.ToInt32(d, p + 4), d.Length - p - 8) / blockAlign; break; }
				}
			}
			return c;
		}
		static bool Tag(byte[] d, int at, string tag) { return at >= 0 && at + tag.Length <= d.Length && Encoding.ASCII.GetString(d, at, tag.Length) == tag; }
	}
}
