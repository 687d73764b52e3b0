// Shared test set-up: the engine collection, a temporary data folder per test, and the reset of the code's static state.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[CollectionDefinition("engine", DisableParallelization = true)]
public class EngineCollection { }

/// <summary>Base of every engine-driven test: fresh engine, fresh statics, persistent data in a temporary folder.</summary>
public abstract class EngineTest : IDisposable
{
	protected readonly string Dir = Path.Combine(Path.GetTempPath(), "gametests-" + Guid.NewGuid().ToString("N"));
	// a 1x1 PNG image
	protected static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4//8/AAX+Av4N70a4AAAAAElFTkSuQmCC");
	// what the engine logs (Debug goes to standard error); an exception logged there fails the test
	readonly StringWriter log = new StringWriter();
	readonly TextWriter stderr = Console.Error;

	protected EngineTest()
	{
		Console.SetError(log);
		Directory.CreateDirectory(Dir);
		Host.ResetStatics();
		Engine.Reset();
		Application.dataPath = Dir;
		Application.streamingAssetsPath = Dir + "/StreamingAssets";
		Application.persistentDataPath = Dir + "/Persistent";
		Resources.Root = Dir + "/Resources";
	}

	public void Dispose()
	{
		Engine.Reset();
		Host.ResetStatics();
		Console.SetError(stderr);
		try { Directory.Delete(Dir, true); } catch (IOException) { }
		Assert.DoesNotContain("Exception: ", log.ToString());
	}

	/// <summary>Builds a scene from code (objects get Awake after build returns, as on a scene load) and loads it.</summary>
	protected static void Scene(Action build)
	{
		Build.Scene("test", build);
		UnityEngine.SceneManagement.SceneManager.LoadScene("test");
		Engine.Frame();
	}

	/// <summary>A scene's serialized field, as the inspector holds it.</summary>
	public static object Field(object o, string name) => Build.Get(o, name);
	public static void Field(object o, string name, object value) => Build.Set(o, name, value);
}

/// <summary>Base of the tests that run the sample game through host/ (its scenes, data and input).</summary>
public abstract class HostTest : EngineTest
{
	protected HostTest() { Host.Setup(Dir); }

	/// <summary>Runs host commands; a click that reaches nothing fails the test.</summary>
	protected static void Exec(params string[] lines)
	{
		foreach (var l in lines) Assert.Equal("", Host.Exec(l));
	}

	/// <summary>The text of the active Text at path ("" when it is not shown).</summary>
	protected static string Text(string path)
	{
		var go = GameObject.Find(path);
		var t = go ? go.GetComponent<UnityEngine.UI.Text>() : null;
		return t && t.isActiveAndEnabled ? t.text : "";
	}

	/// <summary>Runs frames until the condition holds (at most the given game time); returns whether it held.</summary>
	protected static bool Until(Func<bool> done, float seconds = 10)
	{
		for (float t = 0; t < seconds; t += Time.deltaTime) { if (done()) return true; Engine.Frame(); }
		return done();
	}
}
