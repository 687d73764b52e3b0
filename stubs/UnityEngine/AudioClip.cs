// Stand-in for UnityEngine.AudioClip: name and length only (no sound). FromFile (stand-in only) reads the length from a WAV header,
// an Ogg stream's last granule position, or an MP3's first frame bitrate (constant bitrate assumed); other files get length 0.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public int samples { get; private set; }
		public int frequency { get; private set; }
		public int channels { get; private set; }
		public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
		}

		/// <summary>Stand-in only: a clip named after the file (without extension) with the file's length.</summary>
		public static AudioClip FromFile(string file)
		{
			byte[] d = File.ReadAllBytes(file);
			var c = new AudioClip { name = Path.GetFileNameWithoutExtension(file), channels = 2 };
			string ext = Path.GetExtension(file).ToLowerInvariant();
			if (Tag(d, 0, "RIFF") && Tag(d, 8, "WAVE"))
			{
				int blockAlign = 0;
				for (int p = 12; p + 8 <= d.Length; p += 8 + BitConverter.ToInt32(d, p + 4) + (BitConverter.ToInt32(d, p + 4) & 1))
				{
					if (Tag(d, p, "fmt ")) { c.channels = BitConverter.ToInt16(d, p + 10); c.frequency = BitConverter.ToInt32(d, p + 12); blockAlign = BitConverter.ToInt16(d, p + 20); }
					else if (Tag(d, p, "data") && blockAlign > 0) { c.samples = Math.Min(BitConverter.ToInt32(d, p + 4), d.Length - p - 8) / blockAlign; break; }
				}
			}
			else if (Tag(d, 0, "OggS"))
			{
				int id = Find(d, "\u0001vorbis", 0);
				if (id >= 0) { c.channels = d[id + 11]; c.frequency = BitConverter.ToInt32(d, id + 12); }
				else if (Find(d, "OpusHead", 0) >= 0) c.frequency = 48000;
				for (int p = d.Length - 14; p >= 0; p--)
					if (Tag(d, p, "OggS")) { c.samples = (int)BitConverter.ToInt64(d, p + 6); break; }
			}
			else if (ext == ".mp3")
			{
				int p = Tag(d, 0, "ID3") ? 10 + ((d[6] & 127) << 21 | (d[7] & 127) << 14 | (d[8] & 127) << 7 | (d[9] & 127)) : 0;
				while (p + 4 <= d.Length && !(d[p] == 0xFF && (d[p + 1] & 0xE0) == 0xE0)) p++;
				if (p + 4 <= d.Length)
				{
					int ver = (d[p + 1] >> 3) & 3, bi = d[p + 2] >> 4, si = (d[p + 2] >> 2) & 3;
					int[] mpeg1 = { 0, 32, 40, 48, 56, 64, 80, 96, 112, 128, 160, 192, 224, 256, 320 }, mpeg2 = { 0, 8, 16, 24, 32, 40, 48, 56, 64, 80, 96, 112, 128, 144, 160 };
					int[] rates = { 44100, 48000, 32000 };
					if (bi > 0 && bi < 15 && si < 3)
					{
						c.frequency = rates[si] / (ver == 3 ? 1 : ver == 2 ? 2 : 4);
						int kbps = (ver == 3 ? mpeg1 : mpeg2)[bi];
						c.samples = (int)((d.Length - p) * 8.0 / (kbps * 1000) * c.frequency);
					}
				}
			}
			return c;
		}
		static bool Tag(byte[] d, int at, string tag) { return at >= 0 && at + tag.Length <= d.Length && Encoding.ASCII.GetString(d, at, tag.Length) == tag; }
		static int Find(byte[] d, string tag, int from) { for (int i = from; i + tag.Length <= d.Length && i < 4096; i++) if (Tag(d, i, tag)) return i; return -1; }
	}
}
