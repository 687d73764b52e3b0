// The shared panels scene (save/load, options, dialog), loaded additively through CoreModalControl.addSceneList
// by the title and the scenario scene; plus the small UI helpers the other scene builders use.
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using CoreSystem;

public static class ScenePanels
{
	/// <summary>The additive scene's name, for CoreModalControl.addSceneList.</summary>
	public const string Name = "PanelScene";

	public static void Register()
	{
		Build.Scene(Name, BuildScene);
	}

	// ---- helpers shared by the scene builders ------------------------------------------------------------
	/// <summary>The scene's EventSystem and the CoreModalControl that drives it, loading the additive scenes named.</summary>
	internal static void Modal(params string[] addScenes)
	{
		var es = Build.Add<EventSystem>("EventSystem");
		var cmc = Build.Add<CoreModalControl>("CoreModalControl");
		// CoreModalControl drives the EventSystem built just above.
		Build.Set(cmc, "m_EventSystemTarget", es);
		cmc.addSceneList = addScenes;
	}
	/// <summary>A canvas root (Canvas, CanvasGroup, GraphicRaycaster) with the given components.</summary>
	internal static GameObject Canvas(string path, params Type[] c)
	{
		// The canvas parts go on first. The caller's components are then added at the same path,
		// and that object is returned.
		Build.Obj(path, typeof(UnityEngine.Canvas), typeof(CanvasGroup), typeof(GraphicRaycaster));
		return Build.Obj(path, c);
	}
	internal static Text Txt(string path, string text = "")
	{
		var t = Build.Add<Text>(path);
		t.text = text;
		return t;
	}
	internal static Image Img(string path) { return Build.Add<Image>(path); }
	/// <summary>A Button whose inspector onClick calls click.</summary>
	internal static Button Btn(string path, UnityAction click)
	{
		var b = Build.Obj(path, typeof(Image), typeof(Button)).GetComponent<Button>();
		// A null click leaves the button without a listener, for buttons wired through other
		// fields.
		if (click != null) b.onClick.AddPersistentListener(click);
		return b;
	}
	/// <summary>A Button with a coreButtonExpander whose inspector click event calls click.</summary>
	internal static coreButtonExpander Exp(string path, UnityAction<coreButtonEventData> click)
	{
		// Image and Button come first, because the expander requires a Button and allows only one
		// of itself.
		Btn(path, null);
		var e = Build.Add<coreButtonExpander>(path);
		if (click != null) Ev(e, "m_OnClick").AddPersistentListener(click);
		return e;
	}
	/// <summary>An expander's (protected) inspector event by field name.</summary>
	internal static coreButtonEvent Ev(Component expander, string field)
	{
		// The named field must hold a coreButtonEvent, or the cast throws.
		return (coreButtonEvent)Build.Get(expander, field);
	}
	internal static Toggle Tog(string path, ToggleGroup group, UnityAction<bool> changed)
	{
		var t = Build.Obj(path, typeof(Image), typeof(Toggle)).GetComponent<Toggle>();
		t.group = group;
		if (changed != null) t.onValueChanged.AddPersistentListener(changed);
		return t;
	}
	/// <summary>A Toggle with a coreToggleExpander whose inspector click event calls click.</summary>
	internal static Toggle TogExp(string path, ToggleGroup group, UnityAction<coreButtonEventData> click)
	{
		// The toggle carries no listener of its own; the expander's click event does.
		var t = Tog(path, group, null);
		var e = Build.Add<coreToggleExpander>(path);
		if (click != null) Ev(e, "m_OnClick").AddPersistentListener(click);
		return t;
	}

	// ---- the scene --------------------------------------------------------------------------------------
	static void BuildScene()
	{
		var save = SaveLoad();
		var opt = Options();
		var dialog = Dialog();
		// Every root is filled before the cross-references below, which the attribute paths do not
		// reach.
		foreach (var r in new[] { save, opt[0], opt[1], opt[2], dialog }) Build.Fill(r);
		SaveLoadAfterFill(save);
		OptionsAfterFill(opt);
	}

	// "SaveLoad": SaveLoadControl + SaveLoadView; 11 slot buttons, 11 page tabs, exec/delete/return/home, info panel.
	static GameObject SaveLoad()
	{
		var root = Canvas("SaveLoad", typeof(SaveLoadControl), typeof(SaveLoadView));
		var ctl = root.GetComponent<SaveLoadControl>();
		const string bp = "SaveLoad/Panel/ButtonPanel/", lp = "SaveLoad/Panel/ListPanel/", ip = "SaveLoad/Panel/InfoPanel/";
		Img("SaveLoad/Panel");
		Txt(bp + "NowPlayTimes");
		Img(bp + "TitleTextImage");
		Txt(bp + "TitleTextImage/TitleText");
		Img(bp + "LoadImage");
		Img(bp + "SaveImage");
		var tab = Build.Add<ToggleGroup>(bp + "Tab");
		// Eleven tabs, Toggle0 to Toggle10.
		for (int i = 0; i <= 10; i++)
		{
			// Each lambda needs its own copy; capturing i would hand every tab 11, its value after
			// the loop.
			int n = i;
			TogExp(bp + "Tab/Toggle" + i, tab, ev => ctl.OnPageMove(n));
		}
		// The arrows step one page back or forward.
		Btn(bp + "Tab/<<-", () => ctl.OnPageMoveCount(-1));
		Btn(bp + "Tab/->>", () => ctl.OnPageMoveCount(1));
		Exp(bp + "ButtonExec", ctl.OnSaveLoad);
		Txt(bp + "ButtonExec/Text");
		Exp(bp + "ButtonDel", ctl.OnDeletSaveLoad);
		Txt(bp + "ButtonDel/Text", "削除");
		Btn(bp + "ButtonR", ctl.Hide);
		Btn(bp + "ButtonH", ctl.OnTitleGobback);
		Img(lp + "selectedAw");
		for (int i = 0; i <= 10; i++)
		{
			int n = i;
			string s = lp + "saveload_" + i;
			var e = Exp(s, ev => ctl.OnSelected(n));
			e.GetComponent<Button>().navigation = new Navigation { mode = Navigation.Mode.Explicit };	// SaveLoadView links the slots
			// Moving the focus onto a slot selects it just as a click does.
			Ev(e, "m_OnSelect").AddPersistentListener(ev => ctl.OnSelected(n));
			Build.Obj(s, typeof(SaveloadButtonHandler));
			foreach (var t in new[] { "TextIndex", "TextDate", "TextTime", "TextTitle", "TextMemo" }) Txt(s + "/" + t);
			Img(s + "/NewImage");
			Img(s + "/SnapImage");
			// The slot is selected first and deleted second, since persistent listeners run in the
			// order they were added.
			var d = Exp(s + "/DeleteButton", ev => ctl.OnSelected(n));
			Ev(d, "m_OnClick").AddPersistentListener(ctl.OnDeletSaveLoad);
		}
		Build.Obj("SaveLoad/Panel/InfoPanel", typeof(SaveloadInfoHandler));
		foreach (var t in new[] { "TextIndex", "TextDate", "TextTime", "TextTitle", "TextMemo", "Text1" }) Txt(ip + t);
		Img(ip + "SnapImage");
		return root;
	}

	static void SaveLoadAfterFill(GameObject root)
	{
		var view = root.GetComponent<SaveLoadView>();
		Build.Set(root.GetComponent<SaveLoadControl>(), "m_ViewBase", view);
		Build.Set(view, "m_saveLoadControl", root.GetComponent<SaveLoadControl>());
		Build.Set(view, "m_saveloadInfoHandler", root.transform.Find("Panel/InfoPanel").GetComponent<SaveloadInfoHandler>());
		// One entry per slot, saveload_0 to saveload_10.
		var pages = new GameObject[11];
		for (int i = 0; i <= 10; i++) pages[i] = root.transform.Find("Panel/ListPanel/saveload_" + i).gameObject;
		Build.Set(view, "m_pageButtons", pages);
	}

	// "OptionScene" (OptionControl) and its pages "OptionSystem" (OptionSystemControl) and "OptionAudio" (OptionVolumeControl),
	// each a modal of its own, registered at their Start; the page buttons switch between them.
	static readonly string[] Volumes = { "MasterVolume", "BgmVolume", "SystemVolume", "VoiceVolume", "FxVolume" };

	static GameObject[] Options()
	{
		var root = Canvas("OptionScene", typeof(OptionControl));
		var oc = root.GetComponent<OptionControl>();
		Img("OptionScene/BackPanel");
		var help = Txt("OptionScene/BackPanel/Help/HelpText");
		var sys = Canvas("OptionSystem", typeof(OptionSystemControl));
		var vol = Canvas("OptionAudio", typeof(OptionVolumeControl));
		foreach (var p in new[] { "OptionSystem", "OptionAudio" })
		{
			string b = p + "/Panel/ButtonPanels/";
			Img(p + "/Panel");
			Btn(b + "ResetButton", oc.OnResetSetting);
			Btn(b + "TitleButton", oc.OnTitleGobback);
			Btn(b + "MainButton", () => oc.ShowMode2(0));
			Btn(b + "AudioButton", () => oc.ShowMode2(3));
			Btn(b + "ReturnButton", oc.Hide);
			// The index of the other page, matching MainButton (0) and AudioButton (3). With two
			// pages, both arrows go there.
			int other = p == "OptionSystem" ? 3 : 0;
			Btn(p + "/Panel/->>", () => oc.ShowMode2(other));
			Btn(p + "/Panel/<<-", () => oc.ShowMode2(other));
		}
		// system page
		var sc = sys.GetComponent<OptionSystemControl>();
		// Each selector's help message is its last path segment, here "FullScreen".
		Side("OptionSystem/Panel/FullScreen", new[] { "OFF", "ON" }, help, sc.OnSetParam);
		Side("OptionSystem/Panel/Qsetting", new[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" }, help, sc.OnSetParam);
		var ts = Build.Add<ToggleSelector>("OptionSystem/Panel/Confirmation");
		var toggles = new Toggle[5];
		for (int i = 0; i < 5; i++)
		{
			int n = i;
			toggles[i] = Tog("OptionSystem/Panel/Confirmation/Toggle" + i, null, b => ts.OnChanged(n, b));
			Txt("OptionSystem/Panel/Confirmation/Toggle" + i + "/Label", new[] { "Quick load", "Quick save", "Quit", "Sleep", "Battle start" }[i]);
		}
		// One flag per toggle, all false at first.
		ts.select = new bool[5];
		Build.Set(ts, "_toggleButton", toggles);
		Build.Set(ts, "_HelpText", help);
		((ButtonSelectorEvent)Build.Get(ts, "_OnChanged")).AddPersistentListener(sc.OnSetParam);
		// audio page: the five channels and Voice01..Voice19 (the names OnSetParam and OptionTestPlay read)
		var vc = vol.GetComponent<OptionVolumeControl>();
		// Five channels plus 19 voices make 24 sliders: i = 5 gives Voice01, and i = 23 gives
		// Voice19.
		for (int i = 0; i < Volumes.Length + 19; i++)
		{
			string n = i < Volumes.Length ? Volumes[i] : string.Format("Voice{0:00}", i - Volumes.Length + 1);
			string p = "OptionAudio/Panel/" + n;
			var ss = Build.Add<SliderSelector>(p);
			var sl = Build.Obj(p + "/Slider", typeof(Image), typeof(Slider), typeof(coreSliderExpander)).GetComponent<Slider>();
			var tc = Build.Add<TextChangeSelector>(p);
			Build.Set(tc, "_ButtonText", Txt(p + "/Value"));
			// Shows the value with two decimals, so 0.5 reads as "0.50".
			Build.Set(tc, "_Text", "{0:0.00}");
			sl.onValueChanged.AddPersistentListener(ss.OnChanged);
			sl.onValueChanged.AddPersistentListener(tc.OnChanged);
			Build.Set(ss, "_sliderButton", sl);
			Build.Set(ss, "_HelpText", help);
			Build.Set(ss, "_HelpMess", n);
			Ev(sl.GetComponent<coreSliderExpander>(), "m_OnSelect").AddPersistentListener(ss.OnHelpSelect);
			((ButtonSelectorEvent)Build.Get(ss, "_OnChanged")).AddPersistentListener(vc.OnSetParam);
			// Master and Bgm get no test button; every other channel and each voice does.
			if (n != "MasterVolume" && n != "BgmVolume")
			{
				var tp = Build.Add<OptionTestPlay>(p);
				Btn(p + "/TestButton", tp.testSoundPlay);
			}
		}
		return new[] { root, sys, vol };
	}

	// A SideSelector: left/right buttons, the centre button (steps right), its text and one mark per choice.
	static void Side(string p, string[] texts, Text help, UnityAction<string, float> changed)
	{
		var s = Build.Add<SideSelector>(p);
		Build.Set(s, "_textSelect", texts);
		var marks = new Image[texts.Length];
		// One mark per choice, Mark0 onward.
		for (int i = 0; i < texts.Length; i++) marks[i] = Img(p + "/Marks/Mark" + i);
		Build.Set(s, "_subSelect", marks);
		Build.Set(s, "_leftButton", Btn(p + "/Left", s.OnLeft).gameObject);
		Build.Set(s, "_rightButton", Btn(p + "/Right", s.OnRight).gameObject);
		var b = Exp(p + "/Button", null);
		// The centre button steps right, as the Right button does.
		b.GetComponent<Button>().onClick.AddPersistentListener(s.OnRight);
		Ev(b, "m_OnSelect").AddPersistentListener(s.OnHelpSelect);
		Build.Set(s, "_Button", b.GetComponent<Button>());
		Build.Set(s, "_ButtonText", Txt(p + "/Button/Text"));
		Build.Set(s, "_HelpText", help);
		// "OptionSystem/Panel/Qsetting" gives "Qsetting"; a path with no slash is used whole.
		Build.Set(s, "_HelpMess", p.Substring(p.LastIndexOf('/') + 1));
		((ButtonSelectorEvent)Build.Get(s, "_OnChanged")).AddPersistentListener(changed);
	}

	static void OptionsAfterFill(GameObject[] opt)
	{
		var oc = opt[0].GetComponent<OptionControl>();
		// the five home buttons: the pages' title buttons (there are two pages)
		for (int i = 0; i < 5; i++)
			Build.Set(oc, "m_HomeButtom" + i, (i % 2 == 0 ? opt[1] : opt[2]).transform.Find("Panel/ButtonPanels/TitleButton").GetComponent<Button>());
		Build.Set(opt[1].GetComponent<OptionSystemControl>(), "m_OptionControl", oc);
		var vc = opt[2].GetComponent<OptionVolumeControl>();
		Build.Set(vc, "m_OptionControl", oc);
		// Needs SoundManager5.Instance, which the boot scene builds with its groups already set.
		var mixer = Mixer();
		Build.Set(vc, "m_AudioMaster", mixer);
		// Passing true includes inactive objects, so every test button gets the mixer and clip.
		foreach (var tp in opt[2].GetComponentsInChildren<OptionTestPlay>(true))
		{
			Build.Set(tp, "m_AudioMaster", mixer);
			// Every test button plays the same clip.
			Build.Set(tp, "m_AudioClip", Resources.Load<AudioClip>("se/se01"));
		}
	}

	/// <summary>The project's audio mixer: the one the boot scene routes SoundManager5's channels to.</summary>
	static UnityEngine.Audio.AudioMixer Mixer()
	{
		// The BGM group stands for the whole mixer, because SceneTitle.Sound puts every channel's
		// group in this one mixer.
		return ((UnityEngine.Audio.AudioMixerGroup)Build.Get(SoundManager5.Instance, "m_BgmGroup")).audioMixer;
	}

	// "Dialog": DialogControl, its message and yes/no buttons.
	static GameObject Dialog()
	{
		var root = Canvas("Dialog", typeof(DialogControl));
		var d = root.GetComponent<DialogControl>();
		Build.Set(d, "m_Panel", Img("Dialog/Panel").gameObject);
		Build.Set(d, "m_MessageText", Txt("Dialog/Panel/Text"));
		Build.Set(d, "m_ButtonPanel", Build.Obj("Dialog/Panel/ButtonPanel"));
		// The Yes and No buttons get no listener here; DialogControl holds them through these
		// fields.
		Build.Set(d, "m_YesButton", Exp("Dialog/Panel/ButtonPanel/YesButton", null));
		Txt("Dialog/Panel/ButtonPanel/YesButton/Text", "はい");
		Build.Set(d, "m_NoButton", Exp("Dialog/Panel/ButtonPanel/NoButton", null));
		Txt("Dialog/Panel/ButtonPanel/NoButton/Text", "いいえ");
		return root;
	}
}
