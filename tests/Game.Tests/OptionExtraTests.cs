// Options, extras and the help overlay, through the host's title, panels and gallery.
using CoreSystem;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Tests in the xUnit collection "engine" never run in parallel with one another, because they
/// drive the same static host and game data.
/// </summary>
[Collection("engine")]
public class OptionExtraTests : HostTest
{
	/// <summary>
	/// Sys is the option panel, M is the gallery's main panel, and Yes is the confirm button of the
	/// dialog that reset and return-to-title open.
	/// </summary>
	const string Sys = "OptionSystem/Panel/", M = "ExtraControl/Panel/Main/", Yes = "Dialog/Panel/ButtonPanel/YesButton";

	/// <summary>
	/// The field name optoinData is used as it stands. The first test expects quitDialog to be true
	/// before any option is changed.
	/// </summary>
	static bool QuitAsks() { return gameDatas.Instance.optoinData.defaultOption.quitDialog; }

	[Fact]
	public void OptionIsKeptAfterRestartResetRestoresAndVolumesReachMixer()
	{
		Assert.True(QuitAsks());
		// Clicking Toggle2 is expected to turn quitDialog off. The final wait of 1 lets the panel
		// close and save before the restart.
		Exec("click Title/Title_Panel/Panel/Options", "wait 1", "click " + Sys + "Confirmation/Toggle2", "click " + Sys + "Confirmation/Toggle4", "click " + Sys + "ButtonPanels/ReturnButton", "wait 1");
		Host.Setup(Dir);												// restart
		Assert.False(QuitAsks());
		Exec("click Title/Title_Panel/Panel/Options", "wait 1");
		Assert.False(GameObject.Find(Sys + "Confirmation/Toggle2").GetComponent<Toggle>().isOn);
		// Reset first opens a confirmation dialog, so the Yes click is what restores the defaults.
		Exec("click " + Sys + "ButtonPanels/ResetButton", "wait 1", "click " + Yes, "wait 1");
		Assert.True(QuitAsks());
		Assert.True(GameObject.Find(Sys + "Confirmation/Toggle2").GetComponent<Toggle>().isOn);
		Assert.True(GameObject.Find(Sys + "Confirmation/Toggle4").GetComponent<Toggle>().isOn);	// every toggle shows the reset

		Exec("click " + Sys + "ButtonPanels/AudioButton", "wait 1");
		GameObject.Find("OptionAudio/Panel/MasterVolume/Slider").GetComponent<Slider>().value = 0.5f;
		// The mixer is taken from the m_AudioMaster field of the first OptionVolumeControl found,
		// so the test reads exactly the values that control writes.
		var mixer = (UnityEngine.Audio.AudioMixer)Build.Get(Object.FindObjectsOfType<OptionVolumeControl>()[0], "m_AudioMaster");
		mixer.GetFloat("MasterVolume", out float db);
		// A slider value of 0.5 should reach the mixer as 40 × log10(0.5) ≈ -12.041 dB, checked to
		// 3 decimals. The 0.25 below gives ≈ -24.082 dB.
		Assert.Equal(40 * Mathf.Log10(0.5f), db, 3);
		GameObject.Find("OptionAudio/Panel/BgmVolume/Slider").GetComponent<Slider>().value = 0.25f;	// each channel to its own
		mixer.GetFloat("BgmVolume", out db);
		Assert.Equal(40 * Mathf.Log10(0.25f), db, 3);
		// The option data keeps the linear slider value, not the decibels sent to the mixer.
		Assert.Equal(0.5f, gameDatas.Instance.optoinData.audioOption.MasterVolume);
	}

	static void Gallery()
	{
		Exec("click Title/Title_Panel/Panel/Recollection");
		// The gallery counts as open once its return button has text and the host reports ready.
		// Tests that open it call this before clicking inside it.
		Assert.True(Host.Until(() => Text(M + "ButtonRet/Text") != "" && Host.Ready()));
	}

	[Fact]
	public void GalleryCompletionFollowsImageLogAndLockedCgStaysLocked()
	{
		Gallery();
		// Nothing has been seen yet in this run, so completion starts at 0%.
		Assert.Equal("0%", Text(M + "Cg/ParText/Text"));
		Exec("click " + M + "ButtonRet");
		Assert.True(Host.Until(Host.Ready));
		NewGame();														// the first line shows the CG ev01
		// The run returns to the title through the in-game option panel's Title button and the Yes
		// confirmation.
		Exec("click AvgUiControl/CanvasUIHandler/SystemButton/OptionButton", "wait 1", "click " + Sys + "ButtonPanels/TitleButton", "wait 1", "click " + Yes);
		Assert.True(Host.Until(AtTitle));
		Gallery();
		// With ev01 seen and ev02 still locked, the test expects completion to reach 50% and
		// ev01's count to be 1/1.
		Assert.Equal("50%", Text(M + "Cg/ParText/Text"));
		Assert.Equal("1/1", Text(M + "Cg/Page1/ev01/Count"));
		Host.Exec("click " + M + "Cg/Page1/ev02");
		Assert.False(GameObject.Find("ImageViewer"));					// locked
		Exec("click " + M + "Cg/Page1/ev01", "wait 1");
		Assert.True(GameObject.Find("ImageViewer").activeInHierarchy);
		var viewer = GameObject.Find("ImageViewer").GetComponent<ImageViewerControl>();
		// Giving the viewer three images ensures there is a next image for the click during the
		// hide fade to move to.
		ImageViewerControl.Images = new[] { "ev01", "ev01", "ev01" };
		viewer.Hide();
		Exec("click ImageViewer");										// a click during the hide fade goes on to the next image only
		// A count of 1 means the click advanced exactly one step and did not also close or skip
		// again.
		Assert.Equal(1, viewer.count);
	}

	[Fact]
	public void GalleryFadesInAndRightClickReturnsToTitle()
	{
		Exec("click Title/Title_Panel/Panel/Recollection");
		Assert.True(Host.Until(() => GameObject.Find("ExtraControl/Panel/Fade")));
		var fade = GameObject.Find("ExtraControl/Panel/Fade").GetComponent<Image>();
		// The fade must first be black and more than half opaque, then become fully clear before
		// the right click is sent.
		Assert.True(Host.Until(() => fade.color.r == 0f && fade.color.a > 0.5f));	// the open draws the fade from black
		Assert.True(Host.Until(() => fade.color.a == 0f && Host.Ready(), 2));
		// Mouse1 is a right click, which leaves the gallery for the title.
		Exec("key Mouse1");
		Assert.True(Host.Until(AtTitle));
	}

	[Fact]
	public void SeenSceneReplaysFromTheSceneList()
	{
		NewGame();
		Next();
		Next();															// leaving the second line records the scene
		Exec("click AvgUiControl/CanvasUIHandler/SystemButton/OptionButton", "wait 1", "click " + Sys + "ButtonPanels/TitleButton", "wait 1", "click " + Yes);
		Assert.True(Host.Until(AtTitle));
		Gallery();
		// Toggle3 switches the gallery to its scene page, and scene01 is the scene recorded above.
		Exec("click " + M + "Pages/Toggle3", "wait 1", "click " + M + "Scene/Page1/scene01");
		Assert.True(Host.Until(() => Text("AvgUiControl/WindowHandler/windowImage/Text") == "Welcome to the sample story."));
		// The replay must run with the recollection flag set, and not as an ordinary new game.
		Assert.True(AvgSystem.AvgDataControl.sceneRecollectionMode);
	}

	[Fact]
	public void BgmPlayerPlaysPausesAndChangesTrack()
	{
		Gallery();
		Exec("click " + M + "Pages/Toggle2");
		// Track labels are filled after the page switch, so the test waits before choosing a
		// track.
		Assert.True(Host.Until(() => Text(M + "Bgm/Track/Toggle1/Label") != ""));
		var bgm = SoundManager5.Instance.bgm.source;
		// A track must be chosen before Play. Each wait of 0.5 lets the source start or stop.
		Exec("click " + M + "Bgm/Track/Toggle1", "click " + M + "Bgm/Pages/TogglePlay", "wait 0.5");
		Assert.Equal("Track 1", Text(M + "Bgm/TrackText"));
		Assert.True(bgm.isPlaying);
		Exec("click " + M + "Bgm/Pages/TogglePause", "wait 0.5");
		Assert.False(bgm.isPlaying);
		Exec("click " + M + "Bgm/Next", "wait 0.5");
		Assert.Equal("Track 1", Text(M + "Bgm/TrackText"));				// a track never heard stays locked
		// Adding bgm02 to the log unlocks a second track, and the comment on the next line
		// explains why the gallery is reopened.
		gameDatas.Instance.systemData.avgDataControl.bgmLog.Add("bgm/bgm02");
		Exec("click " + M + "ButtonRet");								// the player lists its tracks when the gallery opens
		Assert.True(Host.Until(Host.Ready));
		Gallery();
		Exec("click " + M + "Pages/Toggle2", "wait 1", "click " + M + "Bgm/Prev", "wait 0.5");
		Assert.Equal("Track 2", Text(M + "Bgm/TrackText"));				// wraps around to the last
		Exec("click " + M + "Bgm/Next", "wait 0.5");
		// Next from the last unlocked track wraps back to the first.
		Assert.Equal("Track 1", Text(M + "Bgm/TrackText"));
	}

	[Fact]
	public void HelpOverlayPagesWithinRangeAndHides()
	{
		Gallery();
		Exec("click " + M + "HelpButton", "wait 0.5");
		// Help opens on page 1 of 2 and shows that page's image.
		Assert.Equal("1/2", Text("ExtraControl/Help/PageObject2/Image/Page/Text"));
		Assert.Equal("help01", HelpImageName());
		// Two Next clicks from page 1 still stop at the last page, 2/2.
		Exec("click ExtraControl/Help/PageObject2/Next", "click ExtraControl/Help/PageObject2/Next", "wait 0.5");
		Assert.Equal("2/2", Text("ExtraControl/Help/PageObject2/Image/Page/Text"));
		Assert.Equal("help02", HelpImageName());								// the page's image
		Exec("key Mouse1", "wait 0.5");									// a right click closes help only
		Assert.False(GameObject.Find("ExtraControl/Help"));
		Assert.True(Host.Ready());
		// Closing help leaves the gallery as the first modal on the stack.
		Assert.Equal("ExtraControl", CoreModalControl.Instance.modalStack[0].name);	// still in the gallery
	}

	/// <summary>
	/// The help page is identified by the name of the texture on its RawImage.
	/// </summary>
	static string HelpImageName() { return GameObject.Find("ExtraControl/Help/RawImage").GetComponent<RawImage>().texture.name; }
}
