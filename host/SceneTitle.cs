// The boot scene, "TitleScene", the RootManager step scenes and the empty "DebugScene".
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using RootManagers;
using CoreSystem;
using System.Linq;
using static ScenePanels;

public static class SceneTitle
{
	/// <summary>The scene the host loads first.</summary>
	public const string Boot = "Boot";

	/// <summary>
	/// Each scene is registered under its name with a builder that fills it. The boot scene gets
	/// RootManager mode 0 and the sound manager, the start and end step scenes get modes 1 and 2,
	/// and the debug scene gets nothing.
	/// </summary>
	public static void Register()
	{
		// RootManager is added before SoundManager5, and Sound receives the component that
		// Build.Add returns.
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

	// SoundManager5's channels go to the groups of the project's one mixer, whose volumes the option pages set;
	// the per-character voice groups v01..v19 are those of the exposed "v01Volume".."v19Volume".
	static void Sound(SoundManager5 sm)
	{
		// These are nineteen voice group paths: i=1 gives "Master/v01" and i=19 gives
		// "Master/v19". The same array names the mixer groups and fills the voice slots.
		var subs = Enumerable.Range(1, 19).Select(i => "Master/v" + i.ToString("00")).ToArray();
		var mixer = new UnityEngine.Audio.AudioMixer(new[] { "Master", "Master/Bgm", "Master/System", "Master/Fx", "Master/Voice", "Master/Test", "Master/Test/TestChild" }.Concat(subs).ToArray());
		foreach (var g in new[] { "Bgm", "System", "Fx", "Voice" })
			Build.Set(sm, "m_" + g + "Group", mixer.FindMatchingGroups("Master/" + g)[0]);
		Build.Set(sm, "m_TestGroup", mixer.FindMatchingGroups("TestChild")[0]);
		// The manager's existing array is filled in place, so it must hold at least 19 slots; slot
		// 0 gets v01.
		var groups = (UnityEngine.Audio.AudioMixerGroup[])Build.Get(sm, "m_SubVoiceGroups");
		for (int i = 0; i < subs.Length; i++) groups[i] = mixer.FindMatchingGroups(subs[i])[0];
	}

	static void Title()
	{
		Modal(ScenePanels.Name);
		var cam = Build.Obj("MainCamera", typeof(Camera), typeof(BloomOptimized));
		cam.tag = "MainCamera";

		// The control is fetched before any button is built so that its handlers can be passed as
		// click actions.
		var root = Canvas("Title", typeof(TitleView), typeof(TitleControl));
		var ctl = root.GetComponent<TitleControl>();
		Img("Title/Back");
		Img("Title/Title_Panel/Char");
		Img("Title/Title_Panel/Logo/Image");
		Txt("Title/Title_Panel/Logo/Text", "Sample Story");
		Build.Obj("Title/Title_Panel", typeof(CanvasGroup));
		Build.Obj("Title/Title_Panel/Panel", typeof(CanvasGroup));
		const string p = "Title/Title_Panel/Panel/";
		// Button builds under the same panel path as p, so the GameObject.Find below reaches the
		// Start button.
		Button("Start", "Start", ctl.onInitStart);
		Txt(p + "Load/Text", "Load");
		Exp(p + "Load", ctl.OnLoadShow);
		Button("Recollection", "Gallery", ctl.onSceneRecollection);
		Button("Tutorial", "Tutorial", ctl.onSceneTutorial);
		Button("DebugStart", "Debug start", ctl.onDebugStart);
		Button("DebugEdit", "Debug edit", ctl.onDebugEdit);
		Button("InitSave", "Init save", ctl.OnInitSaveSave);
		// the options panel lives in the additive panel scene, so it is reached when clicked
		Button("Options", "Options", () => CoreModalControl.Instance.GetModal("OptionScene").GetComponent<OptionControl>().Show());
		Button("Quit", "Quit", ctl.onQuit);
		Txt("Title/UiPanel/GameText");
		Txt("Title/UiPanel/SystemText");
		Img("Title/Front").raycastTarget = false;

		Build.Fill(root);
		Build.Set(ctl, "m_titleView", root.GetComponent<TitleView>());
		Build.Set(root.GetComponent<TitleView>(), "StartMusic", Resources.Load<AudioClip>("bgm/bgm01"));
		Build.Set(root.GetComponent<TitleView>(), "m_opneSound", Resources.Load<AudioClip>("se/se01"));
		// The Start button is found by path only after all objects exist, and it becomes the
		// control's first selection.
		ctl.firstSelected = GameObject.Find(p + "Start");
	}

	static void Button(string name, string label, UnityEngine.Events.UnityAction click)
	{
		Btn("Title/Title_Panel/Panel/" + name, click);
		Txt("Title/Title_Panel/Panel/" + name + "/Text", label);
	}
}
