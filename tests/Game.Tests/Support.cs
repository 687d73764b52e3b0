// Shared test set-up: the engine collection, a temporary data folder per test, and the reset of the code's static state.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Runs a under a culture whose decimal mark is a comma (de-DE), then puts the thread's culture back.</summary>
public static class CommaDecimal
{
	public static void Run(Action a)
	{
		var culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try { a(); }
		finally { CultureInfo.CurrentCulture = culture; }
	}
}

[CollectionDefinition("engine", DisableParallelization = true)]
public class EngineCollection { }

/// <summary>Base of every engine-driven test: fresh engine, fresh statics, persistent data in a temporary folder.</summary>
public abstract class EngineTest : IDisposable
{
	protected readonly string Dir = Path.Combine(Path.GetTempPath(), "gametests-" + Guid.NewGuid().ToString("N"));
	// what the engine logs (Debug goes to standard error); an exception logged there fails the test
	readonly StringWriter log = new StringWriter();
	readonly TextWriter stderr = Console.Error;

	protected EngineTest()
	{
		Console.SetError(log);
		Directory.CreateDirectory(Dir);
		Host.Prepare(Dir);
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

	/// <summary>The sample story's first line, as Line shows it.</summary>
	protected const string First = "Mia: Welcome to the sample story.";

	/// <summary>The shown line as "name: text".</summary>
	protected static string Line()
	{
		const string w = "AvgUiControl/WindowHandler/windowImage/";
		return Text(w + "NameSize/NameImage/Name") + ": " + Text(w + "Text");
	}

	/// <summary>Starts a new game from the title and waits for its whole first line.</summary>
	protected static void NewGame()
	{
		Exec("click Title/Title_Panel/Panel/Start");
		Assert.True(Host.Until(() => Line() == First && Host.Ready()));
	}

	/// <summary>Clicks the story on to its next line.</summary>
	protected static void Next() { Exec("click AvgUiControl/ClickPanel", "wait 1"); }

	/// <summary>The title is shown and takes input.</summary>
	protected static bool AtTitle() { return Text("Title/UiPanel/GameText") != "" && Host.Ready(); }
}
