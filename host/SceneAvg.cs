// The scenario scene (the sample graph's scene type): the player "avgPrefab", the AvgUiControl panel, the stage and the camera.
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using AvgSystem;
using CoreSystem;
using static ScenePanels;

public static class SceneAvg
{
	public const string Name = "AvgScene";
	const string ui = "AvgUiControl/", sys = "AvgUiControl/CanvasUIHandler/SystemButton/";

	public static void Register()
	{
		Build.Scene(Name, BuildScene);
	}

	static void BuildScene()
	{
		// Loads the shared panel scene additively, so the save, load, option and dialog panels
		// open from this scene too.
		Modal(ScenePanels.Name);

		// the player: data control, model, backlog and choices
		Build.Obj("avgPrefab", typeof(AvgDataControl));
		var model = Build.Add<AvgDataModel>("avgPrefab/avgPlayer");
		model.imagemode = binaryLoad.LoadType.Auto;
		model.scenariomode = binaryLoad.LoadType.Auto;
		Build.Set(model, "tagdColor", new Color(0.7f, 0.85f, 1f, 1f));
		var log = Canvas("avgPrefab/CanvasLogControl", typeof(AvgCanvasLogControl));
		Img("avgPrefab/CanvasLogControl/Back");
		// the backlog's list: a visible area of five rows (LogLines) scrolling its block (ListPanel) of copies of the row LogPanel,
		// whose Up/Down links the list writes (Explicit navigation)
		var list = Build.Add<coreListHandler>("avgPrefab/CanvasLogControl/LogLines");
		list.GetComponent<RectTransform>().sizeDelta = new Vector2(1000, 300);
		Build.Obj("avgPrefab/CanvasLogControl/LogLines/ListPanel");
		const string lp = "avgPrefab/CanvasLogControl/LogPanel";
		var row = Btn(lp, null);
		row.gameObject.AddComponent<AvgLogPanelHandler>();
		// At 60 high, five rows fill the 300-high LogLines area.
		row.GetComponent<RectTransform>().sizeDelta = new Vector2(1000, 60);
		row.navigation = new Navigation { mode = Navigation.Mode.Explicit };
		// The row built beside the list is the template the list copies.
		Build.Set(list, "m_listPrefab", row.gameObject);
		Txt(lp + "/NameText");
		Txt(lp + "/Text");
		Img(lp + "/VoiceImage");
		Btn("avgPrefab/CanvasLogControl/CloseButton", () => CoreModalControl.Instance.restorModal(log));
		Txt("avgPrefab/CanvasLogControl/CloseButton/Text", "閉じる");
		Canvas("avgPrefab/SelectHandler", typeof(AvgCanvasSelectHandler));
		// Eight choice buttons, Select0 to Select7, each with its own label.
		for (int i = 0; i < 8; i++)
		{
			Btn("avgPrefab/SelectHandler/Select" + i, null);
			Txt("avgPrefab/SelectHandler/Select" + i + "/Text");
		}

		// the UI panel: click target, fixed image/effect, text window, mode and system buttons, auto bar, scene-skip info
		var root = Canvas("AvgUiControl", typeof(AvgUiControl));
		var ctl = root.GetComponent<AvgUiControl>();
		Exp(ui + "ClickPanel", ctl.onClick);
		Img(ui + "FixImage").enabled = false;
		Build.Add<RawImage>(ui + "FixEffect").enabled = false;
		Build.Add<AvgWindowHandler>(ui + "WindowHandler");
		const string w = ui + "WindowHandler/windowImage/";
		Img(w.TrimEnd('/'));
		Img(w + "NameSize/NameImage");
		Build.Add<TextFit>(w + "NameSize/NameImage/Name");
		Txt(w + "Text");
		var mark = Build.Obj(w + "MarkImage", typeof(Image), typeof(AvgMarkSlide)).GetComponent<AvgMarkSlide>();
		mark.posx = 8;
		mark.time = 1;
		Img(w + "FaceImage").enabled = false;
		Build.Add<AvgCanvasUIHandler>(ui + "CanvasUIHandler");
		Img(ui + "CanvasUIHandler/SkipImage");
		Txt(ui + "CanvasUIHandler/SkipImage/Text", "SKIP");
		Img(ui + "CanvasUIHandler/AutoImage");
		Txt(ui + "CanvasUIHandler/AutoImage/Text", "AUTO");
		// The toggle's event data is dropped, since OnAutoMode takes no argument.
		TogExp(ui + "CanvasUIHandler/ControlButton/AutoToggle", null, ev => ctl.OnAutoMode());
		Txt(ui + "CanvasUIHandler/ControlButton/AutoToggle/Text", "Auto");
		Btn(ui + "CanvasUIHandler/ControlButton/SkipButton", ctl.OnSkipMode);
		Txt(ui + "CanvasUIHandler/ControlButton/SkipButton/Text", "Skip");
		foreach (var b in new (string name, string label, UnityEngine.Events.UnityAction<coreButtonEventData> click)[] {
			("LogButton", "Log", ctl.OnLogShow), ("SaveButton", "Save", ctl.OnSaveShow), ("LoadButton", "Load", ctl.OnLoadShow),
			("QSaveButton", "Q.Save", ctl.OnQuickSave), ("QLoadButton", "Q.Load", ctl.OnQuickLoad), ("OptionButton", "Option", ctl.OnOptionShow),
			("PageButton", "Next", ctl.onClick) })
		{
			// PageButton calls onClick just as the click panel does.
			Exp(sys + b.name, b.click);
			Txt(sys + b.name + "/Text", b.label);
		}
		Btn(sys + "WindowOffButton", ctl.OnWindowHide);
		Txt(sys + "WindowOffButton/Text", "Hide");
		Btn(ui + "WindowOnButton", ctl.OnWindowShow);
		Img(ui + "AutoBar").fillAmount = 0;
		Img(ui + "SkipImage");
		Txt(ui + "SkipImage/TextInfo");
		Btn(ui + "SkipImage/StopButton", ctl.OnSceneJumpStop);
		Txt(ui + "SkipImage/StopButton/Text", "Stop");

		// the stage: backgrounds and lights, characters, the camera
		Build.Obj("BackStage", typeof(AvgBackStageHandler));
		Build.Obj("BackStage/bg3d");
		// Eight, because AvgBackStageHandler finds bg_Sprite0 to bg_Sprite7 by name, and a missing
		// one fails its lookup.
		for (int i = 0; i < 8; i++) Build.Obj("BackStage/bg_Sprite" + i, typeof(AvgSpriteHandler));
		foreach (var l in new[] { "Pointlight", "SpotlightL", "SpotlightR", "DirectLight" })
			Build.Obj("BackStage/" + l, typeof(AvgLightHandler)).GetComponent<Light>().enabled = false;
		Build.Obj("CharsStage", typeof(AvgCharsStageHandler));
		// Ten pairs, matching the ten-slot arrays AvgCharsStageHandler fills by these names.
		for (int i = 0; i < 10; i++)
		{
			Build.Obj("CharsStage/Sprite" + i, typeof(AvgSpriteHandler));
			Build.Obj("CharsStage/SubSprite" + i, typeof(AvgSpriteHandler));
		}
		var cam = Build.Obj("MainCamera", typeof(Camera), typeof(AvgMainCameraHandler), typeof(AvgMoveHandler), typeof(FollowCamera),
			typeof(Blur), typeof(Grayscale), typeof(SepiaTone), typeof(Bloom), typeof(SunShafts), typeof(VignetteAndChromaticAberration), typeof(Animation));
		// The tag lets Camera.main find this camera.
		cam.tag = "MainCamera";
		cam.transform.localPosition = new Vector3(0, 0, -10);
		cam.GetComponent<AvgMainCameraHandler>().zz = 10;

		// Filled only once all five roots exist, since AvgDataControl's "./" attribute paths name
		// the other roots.
		foreach (var r in new[] { "avgPrefab", "AvgUiControl", "BackStage", "CharsStage", "MainCamera" }) Build.Fill(Build.Obj(r));
		// what the attribute paths do not reach
		ctl.firstSelected = root.transform.Find("CanvasUIHandler/SystemButton/PageButton").gameObject;
		// The window-on button and the skip info start hidden.
		root.transform.Find("WindowOnButton").gameObject.SetActive(false);
		root.transform.Find("SkipImage").gameObject.SetActive(false);
	}
}
