using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Loaders: images through Resources, data files as zip-compressed (gzip) BinaryFormatter streams.
/// </summary>
public static class binaryLoad
{
	/// <summary>
	/// Admits only the types the data files hold: the game's own classes, strings, primitives, arrays of them, and
	/// Lists and Dictionaries (with their comparer and pairs) of them. Any other type stops the load.
	/// </summary>
	public class DataBinder : SerializationBinder
	{
		static readonly System.Type[] collections = { typeof(List<>), typeof(Dictionary<,>), typeof(KeyValuePair<,>), typeof(string).Assembly.GetType("System.Collections.Generic.GenericEqualityComparer`1") };

		public override System.Type BindToType(string assemblyName, string typeName)
		{
			// looked up in the game's assembly and the core library (which the files name mscorlib) only, loading no other
			System.Type t = System.Type.GetType(typeName + ", " + assemblyName, a => a.Name == typeof(binaryLoad).Assembly.GetName().Name ? typeof(binaryLoad).Assembly : a.Name == "mscorlib" ? typeof(string).Assembly : null, null, false);
			if(t == null || !Admits(t)) throw new SerializationException("not a data file type: " + typeName);
			return t;
		}

		static bool Admits(System.Type t)
		{
			if(t.IsArray) return Admits(t.GetElementType());
			if(t.IsGenericType) return System.Array.IndexOf(collections, t.GetGenericTypeDefinition()) >= 0 && System.Array.TrueForAll(t.GetGenericArguments(), Admits);
			return t.IsPrimitive || t == typeof(string) || t.Assembly == typeof(binaryLoad).Assembly;
		}
	}

	public enum LoadType
	{
		Auto,
	}

	/// <summary>
	/// path is a Resources path; an extension (".png") is dropped. An empty path loads nothing.
	/// </summary>
	public static T Load<T>(string path, LoadType type = LoadType.Auto) where T : Object
	{
		if(string.IsNullOrEmpty(path)) return null;

		int i = path.LastIndexOf('.');
		if(i > path.LastIndexOf('/')) path = path.Substring(0, i);
		return Resources.Load<T>(path);
	}

	/// <summary>
	/// A sprite over the whole texture with its pivot at (px, py); null when the image is missing.
	/// </summary>
	public static Sprite LoadSprite(string path, float px, float py, LoadType type)
	{
		Texture2D tex = Load<Texture2D>(path, type);
		if(tex == null) return null;
		return Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(px, py));
	}

	public static Sprite loadPng2Sprite(string path, float px, float py, LoadType type)
	{
		return LoadSprite(path, px, py, type);
	}

	public static void updatePng2Image(Image img, string path, float px, float py, LoadType type)
	{
		img.sprite = LoadSprite(path, px, py, type);
	}

	/// <summary>
	/// null when the file does not exist.
	/// </summary>
	public static T LoadFromBinaryFileZip<T>(string path) where T : class
	{
		if(!File.Exists(path)) return null;

		using(FileStream file = new FileStream(path, FileMode.Open, FileAccess.Read))
		using(GZipStream zip = new GZipStream(file, CompressionMode.Decompress))
		{
			BinaryFormatter bin = new BinaryFormatter();
			bin.Binder = new DataBinder();
			return bin.Deserialize(zip) as T;
		}
	}

	public static void SaveToBinaryFileZip(object obj, string path)
	{
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		using(FileStream file = new FileStream(path, FileMode.Create, FileAccess.Write))
		using(GZipStream zip = new GZipStream(file, CompressionMode.Compress))
		{
			BinaryFormatter bin = new BinaryFormatter();
			bin.Serialize(zip, obj);
		}
	}

	/// <summary>
	/// A BinaryFormatter stream stored as a TextAsset under Resources; null when it is missing.
	/// </summary>
	public static T LoadFromBinaryResources<T>(string path) where T : class
	{
		TextAsset att = Resources.Load(path) as TextAsset;
		if(att == null) return null;

		using(MemoryStream input = new MemoryStream(att.bytes))
		{
			BinaryFormatter bin = new BinaryFormatter();
			bin.Binder = new DataBinder();
			return bin.Deserialize(input) as T;
		}
	}
}
