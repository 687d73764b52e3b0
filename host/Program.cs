// The start: plays Unity's part (scenes, frames, input) for the project on the stand-ins, driven by a command script.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public static class Host
{
	// set by the "quit" command; ends Main's loop
	static bool quit;

	/// <summary>Writes the sample data under dataDir, registers the scenes, loads the boot scene and runs until the title takes input.</summary>
	public static void Setup(string dataDir)
	{
		Prepare(dataDir);
		Directory.CreateDirectory(Application.persistentDataPath);
		SampleData.Write(Application.dataPath);
		SceneTitle.Register();
		ScenePanels.Register();
		SceneAvg.Register();
		SceneExtra.Register();
		SceneManager.LoadScene(SceneTitle.Boot);
		Until(Ready, 20);
	}

	/// <summary>A fresh engine and statics, invariant culture, and the data paths under dataDir.</summary>
	public static void Prepare(string dataDir)
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.Reset();
		ResetStatics();
		dataDir = Path.GetFullPath(dataDir);
		Application.dataPath = dataDir;
		Application.streamingAssetsPath = dataDir + "/StreamingAssets";
		Application.persistentDataPath = dataDir + "/Persistent";
		Resources.Root = dataDir + "/Resources";
	}

	/// <summary>Runs frames until the condition holds (at most the given game time); returns whether it held.</summary>
	public static bool Until(Func<bool> done, float seconds = 10)
	{
		for (float t = 0; t < seconds; t += Time.deltaTime) { if (done()) return true; Engine.Frame(); }
		return done();
	}

	// each static field's first value (the runtime runs a type's initializer once a process, so it is kept from the first reset)
	static Dictionary<FieldInfo, object> firstValues;

	/// <summary>A fresh start as a new process has: the project's statics back to their first values.</summary>
	public static void ResetStatics()
	{
		if (firstValues == null)
		{
			firstValues = new Dictionary<FieldInfo, object>();
			foreach (var t in typeof(gameDatas).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
				foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly) firstValues[f] = f.GetValue(null);
		}
		foreach (var p in firstValues) p.Key.SetValue(null, p.Value);
	}

	/// <summary>True when a CoreModalControl has an open panel and takes input.</summary>
	public static bool Ready()
	{
		var m = CoreModalControl.Instance;
		return m && m.isLockInput && m.ModalState == CoreModalControl.State.Standby && m.modalStack.Length > 0;
	}

	/// <summary>Runs one command line; returns what it prints ("" for most).</summary>
	public static string Exec(string line)
	{
		line = line.Trim();
		if (line == string.Empty || line.StartsWith("#")) return string.Empty;
		int sp = line.IndexOf(' ');
		string cmd = sp < 0 ? line : line.Substring(0, sp), arg = sp < 0 ? string.Empty : line.Substring(sp + 1).Trim();
		string result = string.Empty;
		switch (cmd)
		{
			case "click": if (!Click(arg)) result = "click: " + arg + " is not there or takes no click\n"; break;
			case "point": if (!(GameObject.Find(arg) is GameObject go && EventSystem.current != null && EventSystem.current.Point(go))) result = "point: " + arg + " is not there or takes no pointer\n"; break;
			case "key": Input.Down(arg); break;
			case "hold": Input.Hold(arg); break;
			case "release": Input.Release(arg); break;
			case "wait": Engine.Run(float.Parse(arg)); return result;
			case "show": return Show();
			case "quit": quit = true; return result;
			default: return "unknown command: " + line + "\n";
		}
		Engine.Run(0.25f);
		return result;
	}

	/// <summary>A pointer click on the active object at path, as the input module delivers it (with the mouse button down that frame).</summary>
	public static bool Click(string path)
	{
		bool hit = false;
		Action click = null;
		click = () =>
		{
			Engine.OnFrame -= click;
			var go = GameObject.Find(path);
			hit = go != null && EventSystem.current != null && EventSystem.current.Click(go);
		};
		Input.Down("Mouse0");
		Engine.OnFrame += click;
		Engine.Frame();
		return hit;
	}

	/// <summary>Each active, non-empty Text with its path, then the open modal stack (top first).</summary>
	public static string Show()
	{
		var sb = new StringBuilder();
		foreach (var t in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.isActiveAndEnabled && t.text != string.Empty).Select(t => PathOf(t.transform) + ": " + t.text.Replace("\n", "\\n")).OrderBy(s => s, StringComparer.Ordinal))
			sb.AppendLine(t);
		var m = CoreModalControl.Instance;
		sb.AppendLine("modals: " + (m ? string.Join(" > ", m.modalStack.Select(g => g.name)) : "-"));
		return sb.ToString();
	}

	static string PathOf(Transform t)
	{
		return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
	}

	static void Main(string[] args)
	{
		Setup(Environment.GetEnvironmentVariable("HOST_DATA") ?? Path.Combine(Directory.GetCurrentDirectory(), "hostdata"));
		var input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
		string line;
		while (!Engine.Quitting && !quit && (line = input.ReadLine()) != null)
			Console.Write(Exec(line));
	}
}
