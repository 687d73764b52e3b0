// The boot scene, "TitleScene", the RootManager step scenes and the empty "DebugScene".
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using RootManagers;
using CoreSystem;
using static ScenePanels;

public static class SceneTitle
{
	/// <summary>The scene the host loads first.</summary>
	public const string Boot = "Boot";

	public static void Register()
	{
		Build.Scene(Boot, () => { Manager(0); Sound(Build.Add<SoundManager5>("SoundManager5")); });
		Build.Scene("RootManagerStart", () => Manager(1));
		Build.Scene("RootManagerEnd", () => Manager(2));
		Build.Scene("DebugScene", () => { });
		Build.Scene(RootManager.titleSceneName, Title);
	}

	static void Manager(int mode)
	{
		Build.Add<RootManager>("RootManager").mode = mode;
	}

	// SoundManager5's channels go to the groups of the project's one mixer, whose volumes the option pages set.
	static void Sound(SoundManager5 sm)
	{
		var mixer = new UnityEngine.Audio.AudioMixer("Master", "Master/Bgm", "Master/System", "Master/Fx", "Master/Voice", "Master/Test", "Master/Test/TestChild");
		foreach (var g in new[] { "Bgm", "System", "Fx", "Voice" })
			Build.Set(sm, "m_" + g + "Group", mixer.FindMatchingGroups("Master/" + g)[0]);
		Build.Set(sm, "m_TestGroup", mixer.FindMatchingGroups("TestChild")[0]);
	}

	static void Title()
	{
		Modal(ScenePanels.Name);
		var cam = Build.Obj("MainCamera", typeof(Camera), typeof(BloomOptimized));
		cam.tag = "MainCamera";

		var root = Canvas("Title", typeof(TitleView), typeof(TitleControl));
		var ctl = root.GetComponent<TitleControl>();
		Img("Title/Back");
		Img("Title/Title_Panel/Char");
		Img("Title/Title_Panel/Logo/Image");
		Txt("Title/Title_Panel/Logo/Text", "Sample Story");
		Build.Obj("Title/Title_Panel", typeof(CanvasGroup));
		Build.Obj("Title/Title_Panel/Panel", typeof(CanvasGroup));
		const string p = "Title/Title_Panel/Panel/";
		Button("Start", "Start", ctl.onInitStart);
		Txt(p + "Load/Text", "Load");
		Exp(p + "Load", ctl.OnLoadShow);
		Button("Recollection", "Gallery", ctl.onSceneRecollection);
		Button("Tutorial", "Tutorial", ctl.onSceneTutorial);
		Button("DebugStart", "Debug start", ctl.onDebugStart);
		Button("DebugEdit", "Debug edit", ctl.onDebugEdit);
		// the options panel lives in the additive panel scene, so it is reached when clicked
		Button("Options", "Options", () => CoreModalControl.Instance.GetModal("OptionScene").GetComponent<OptionControl>().Show());
		Button("Quit", "Quit", ctl.onQuit);
		Txt("Title/UiPanel/GameText");
		Txt("Title/UiPanel/SystemText");
		Img("Title/Front").raycastTarget = false;

		Build.Fill(root);
		Build.Set(ctl, "m_titleView", root.GetComponent<TitleView>());
		Build.Set(root.GetComponent<TitleView>(), "StartMusic", Resources.Load<AudioClip>("bgm/bgm01"));
		ctl.firstSelected = GameObject.Find(p + "Start");
	}

	static void Button(string name, string label, UnityEngine.Events.UnityAction click)
	{
		Btn("Title/Title_Panel/Panel/" + name, click);
		Txt("Title/Title_Panel/Panel/" + name + "/Text", label);
	}
}
