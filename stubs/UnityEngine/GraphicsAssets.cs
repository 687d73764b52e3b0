// Stand-in for UnityEngine.Texture, Texture2D, TextureFormat, Sprite and TextAsset: textures hold their pixels (Color[], row 0 at
// the bottom); ReadPixels reads the blank (black) screen; PNG encoding/decoding hands on to BigGustave.
using System;
using System.IO;
using System.Text;
using BigGustave;

namespace UnityEngine
{
	public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

	public class Texture : Object
	{
		public virtual int width { get; protected set; }
		public virtual int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		Color[] pixels;
		public TextureFormat format { get; private set; }
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) { format = textureFormat; Reinitialize(width, height); }

		bool HasAlpha { get { return format != TextureFormat.RGB24; } }
		Color Store(Color c) { if (!HasAlpha) c.a = 1f; return c; }
		public bool Reinitialize(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
			for (int i = 0; i < pixels.Length; i++) pixels[i] = Store(new Color(1f, 1f, 1f, 1f));
			return true;
		}

		public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = Store(color); }
		public Color[] GetPixels() { return (Color[])pixels.Clone(); }
		public void SetPixels(Color[] colors)
		{
			if (colors.Length < pixels.Length) throw new ArgumentException("Array size must be at least width*height");
			for (int i = 0; i < pixels.Length; i++) pixels[i] = Store(colors[i]);
		}
		public void Apply() { }
		public void Apply(bool updateMipmaps, bool makeNoLongerReadable = false) { }

		// The screen is never drawn, so every pixel read from it is black.
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true)
		{
			for (int y = (int)source.y; y < (int)(source.y + source.height); y++)
				for (int x = (int)source.x; x < (int)(source.x + source.width); x++)
					if (x >= 0 && y >= 0 && x < Screen.width && y < Screen.height) SetPixel(destX + x - (int)source.x, destY + y - (int)source.y, Color.black);
		}

		static byte B(float f) { return (byte)Math.Round(Math.Clamp(f, 0f, 1f) * 255f); }
		// Always RGBA: BigGustave writes small few-colour RGB images as palette PNGs that do not decode.
		public byte[] EncodeToPNG()
		{
			var png = PngBuilder.Create(width, height, true);
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
				{
					var c = pixels[y * width + x];
					png.SetPixel(new Pixel(B(c.r), B(c.g), B(c.b), B(c.a), false), x, height - 1 - y);
				}
			return png.Save();
		}

		// Replaces size and pixels with the PNG's; false (texture unchanged) when the data is not a PNG.
		public bool LoadImage(byte[] data, bool markNonReadable = false)
		{
			Png png;
			try { png = Png.Open(data); }
			catch (Exception) { return false; }
			format = png.HasAlphaChannel ? TextureFormat.RGBA32 : TextureFormat.RGB24;
			Reinitialize(png.Width, png.Height);
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
				{
					var p = png.GetPixel(x, height - 1 - y);
					pixels[y * width + x] = new Color(p.R / 255f, p.G / 255f, p.B / 255f, p.A / 255f);
				}
			return true;
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }
		// pivot is given normalised (0..1 of rect) and kept in pixels, as Unity does.
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height) };
		}
	}

	public class TextAsset : Object
	{
		readonly byte[] m_Bytes;
		public TextAsset(byte[] bytes) { m_Bytes = bytes ?? new byte[0]; }
		public byte[] bytes { get { return m_Bytes; } }
		public string text { get { using (var r = new StreamReader(new MemoryStream(m_Bytes), Encoding.UTF8, true)) return r.ReadToEnd(); } }
		public override string ToString() { return text; }
	}
}
