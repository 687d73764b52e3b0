// "ExtraScene": the gallery — CG list with the image viewer, BGM player, scene list, help overlay and the return button.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using CoreSystem;
using static ScenePanels;

public static class SceneExtra
{
	public const string Name = "ExtraScene";
	/// <summary>CG buttons: the name is the key of the image log (the images shown), and how many images the set has.</summary>
	static readonly (string key, int count)[] Cgs = { (SampleData.Cg, 1), ("ev02", 1) };
	/// <summary>BGM tracks: file under bgm/ and the title shown.</summary>
	static readonly (string track, string name)[] Tracks = { ("bgm01", "Track 1"), ("bgm02", "Track 2") };
	/// <summary>Scene list buttons: scene log key and the id of the sample graph's node that plays the scene (-1: none, the
	/// button stays locked).</summary>
	static readonly (string key, int node)[] Scenes = { (SampleData.SceneTag, 1), ("scene02", -1) };
	/// <summary>Help overlay pages: image names under helpimage/.</summary>
	public static readonly string[] HelpImages = { "help01", "help02" };

	public static void Register()
	{
		Build.Scene(Name, BuildScene);
	}

	static void BuildScene()
	{
		Modal();

		const string m = "ExtraControl/Panel/Main/";
		var root = Canvas("ExtraControl", typeof(ExtraControl));
		var ex = root.GetComponent<ExtraControl>();
		var fade = Img("ExtraControl/Panel/Fade");
		fade.raycastTarget = false;
		Btn(m + "ButtonRet", ex.OnClose);
		Txt(m + "ButtonRet/Text", "戻る");

		// the three mode panels (hidden; the gallery opens on m_Mode, the CG one). A tab shows its panel while it is on, and
		// its click sets the mode and starts the panel.
		var cg = Build.Add<ExtraCgControl>(m + "Cg");
		var bgm = Build.Add<ExtraBgmControl>(m + "Bgm");
		var sc = Build.Add<ExtraSceneControl>(m + "Scene");
		var modes = new GameObject[] { cg.gameObject, bgm.gameObject, sc.gameObject };
		var init = new UnityAction[] { cg.InitEvent, bgm.InitEvent, sc.InitEvent };
		var tabs = Build.Add<ToggleGroup>(m + "Pages");
		for (int i = 0; i < modes.Length; i++)
		{
			int n = i;
			var tab = TogExp(m + "Pages/Toggle" + (i + 1), tabs, ev => { ex.SetMode(n); init[n](); });
			tab.isOn = i == 0;
			tab.onValueChanged.AddPersistentListener(modes[i].SetActive);
			Txt(m + "Pages/Toggle" + (i + 1) + "/Label", new[] { "CG", "BGM", "SCENE" }[i]);
		}

		// CG gallery: one page of CG buttons, each opening the image viewer on its images
		var viewer = Canvas("ImageViewer", typeof(Image), typeof(ImageViewerControl));
		Img("ImageViewer/Image");
		cg.sceneMode = 0;
		Pages(m + "Cg", cg.SetPages);
		var cgPage = Build.Obj(m + "Cg/Page1");
		foreach (var c in Cgs)
		{
			string p = m + "Cg/Page1/" + c.key;
			Exp(p, ev => { ex.OnViewScene(ev); viewer.SetActive(true); });
			var v = Build.Add<valueSetControl>(p);
			v.TextTarget = Txt(p + "/Count");
			v.fix = "{0}/{1}";
			Build.Set(v, "m_max1", (double)c.count);
		}
		Build.Set(cg, "m_Pages", new[] { cgPage });

		// BGM player
		bgm.sceneMode = 1;
		string b = m + "Bgm/";
		Txt(b + "TrackText");
		var slider = Build.Obj(b + "TrackSlider", typeof(Image), typeof(Slider)).GetComponent<Slider>();
		slider.onValueChanged.AddPersistentListener(bgm.OnSlider);
		Build.Add<RawImage>(b + "Images/Image");
		var track = Build.Add<ToggleGroup>(b + "Track");
		bgm.trakData = new List<ExtraBgmControl.TrackDatas>();
		for (int i = 0; i < Tracks.Length; i++)
		{
			int n = i;
			bgm.trakData.Add(new ExtraBgmControl.TrackDatas(Tracks[i].track, Tracks[i].name));
			TogExp(b + "Track/Toggle" + (i + 1), track, ev => bgm.SelectTrack(n));
			Txt(b + "Track/Toggle" + (i + 1) + "/Label", Tracks[i].name);
		}
		var play = Build.Add<ToggleGroup>(b + "Pages");
		TogExp(b + "Pages/TogglePlay", play, ev => bgm.BgmPlay());
		TogExp(b + "Pages/TogglePause", play, ev => bgm.BgmPause());
		TogExp(b + "Pages/ToggleStop", play, ev => bgm.BgmStop());
		Btn(b + "Prev", () => bgm.BgmTrack(false));
		Btn(b + "Next", () => bgm.BgmTrack(true));

		// scene list: a click replays the scene's node, the pointer over a scene shows its name
		sc.sceneMode = 2;
		Pages(m + "Scene", null);
		Txt(m + "Scene/TitleText");
		var scPage = Build.Obj(m + "Scene/Page1");
		var scButtons = new List<coreButtonExpander>();
		foreach (var s in Scenes)
		{
			string key = s.key;
			int node = s.node;
			var e = Exp(m + "Scene/Page1/" + key, ev => ex.GoNodes(node));
			Ev(e, "m_OnEnter").AddPersistentListener(ev => sc.OnPointerEnter(key));
			Txt(m + "Scene/Page1/" + key + "/Text", key);
			scButtons.Add(e);
		}
		Build.Set(sc, "m_Pages", new[] { scPage });

		// help overlay and the button that opens it; while help shows, the gallery's input is locked, and help's own canvas
		// still takes clicks
		var help = Canvas("ExtraControl/Help", typeof(HelpControl)).GetComponent<HelpControl>();
		help.OnShow.AddPersistentListener(() => CoreModalControl.Instance.setLock(false));
		help.OnHide.AddPersistentListener(() => CoreModalControl.Instance.setLock(true));
		Img("ExtraControl/Help");
		Build.Add<RawImage>("ExtraControl/Help/RawImage");
		var po = Build.Add<PageObject2Handler>("ExtraControl/Help/PageObject2");
		var pt = Build.Add<valueSetControl>("ExtraControl/Help/PageObject2/Image/Page");
		pt.TextTarget = Txt("ExtraControl/Help/PageObject2/Image/Page/Text");
		pt.fix = "{0}/{1}";
		pt.plusOne = true;
		Btn("ExtraControl/Help/PageObject2/Prev", () => po.pageMove(-1));
		Btn("ExtraControl/Help/PageObject2/Next", () => po.pageMove(1));
		po.m_OnClick.AddPersistentListener((n, max) => help.DataDraw());
		Btn("ExtraControl/Help/HideButton", help.Hide);
		var trig = Btn(m + "HelpButton", null).gameObject.AddComponent<HelpTorigger>();
		trig.GetComponent<Button>().onClick.AddPersistentListener(trig.onShowHelp);
		Build.Set(trig, "m_HelpControl", help);
		trig.imageList = HelpImages;

		Build.Fill(root);
		Build.Fill(viewer);
		foreach (var e in scButtons) e.enableEnter = true;
		Build.Set(ex, "m_PagesFade", fade);
		Build.Set(ex, "m_Mode", modes[0]);
		foreach (var g in modes) g.SetActive(false);
		viewer.SetActive(false);
	}

	// a mode's page tabs ("Pages/Toggle1"), its share text ("ParText")
	static void Pages(string p, Action<int> setPage)
	{
		var g = Build.Add<ToggleGroup>(p + "/Pages");
		TogExp(p + "/Pages/Toggle1", g, setPage == null ? null : ev => setPage(0));
		var v = Build.Add<valueSetControl>(p + "/ParText");
		v.TextTarget = Txt(p + "/ParText/Text");
		v.fix = "{0}%";
		Build.Set(v, "m_max1", 100.0);
	}
}
