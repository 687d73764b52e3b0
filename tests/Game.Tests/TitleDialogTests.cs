// The title and dialogs, through the host's title scene and shared panels; the title view's cues and the modal control's input.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The "engine" collection runs these tests one at a time, so the title and dialog singletons are
/// not shared with a parallel test.
/// </summary>
[Collection("engine")]
public class TitleDialogTests : HostTest
{
	const string Panel = "Title/Title_Panel/Panel/";

	[Fact]
	public void TitleShowsVersionsOpensLoadAndStarts()
	{
		Assert.Equal("Game Version 1.0 sample", Text("Title/UiPanel/GameText"));
		Assert.Equal("System Version 1.5", Text("Title/UiPanel/SystemText"));
		Exec("click " + Panel + "Load", "wait 1");
		// The title's Load button opens SaveLoadControl in Load mode, not Save mode.
		Assert.Equal(SaveLoadControl.ModeType.Load, Object.FindObjectsOfType<SaveLoadControl>()[0].mode);
		Assert.Equal("ロードゲーム", Text("SaveLoad/Panel/ButtonPanel/TitleTextImage/TitleText"));
		// The save/load panel is listed first, ahead of the title beneath it.
		Assert.Equal(new[] { "SaveLoad", "Title" }, CoreModalControl.Instance.modalStack.Select(g => g.name));
		// After ButtonR and a wait, the title's Start is clickable again, which shows that the
		// panel has gone.
		Exec("click SaveLoad/Panel/ButtonPanel/ButtonR", "wait 1", "click " + Panel + "Start");
		Assert.True(Host.Until(() => Text("AvgUiControl/WindowHandler/windowImage/Text") == "Welcome to the sample story."));
		Assert.Equal("AvgScene", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void DialogAnswersReachCallbacksInQueueOrder()
	{
		var d = Object.FindObjectsOfType<DialogControl>()[0];
		var answers = new List<string>();
		// A ';' in the dialog text becomes a line break, so "First;line" is shown as
		// "First\nline".
		d.QueueDialog("First;line", b => answers.Add("1" + b), DialogControl.Mode.YesNo);
		// Queued dialogs show one at a time: "Second" only appears once the first is answered.
		d.QueueDialog("Second", b => answers.Add("2" + b), DialogControl.Mode.YesNo);
		Exec("wait 1");
		Assert.Equal("First\nline", Text("Dialog/Panel/Text"));
		Exec("click Dialog/Panel/ButtonPanel/YesButton", "wait 1");
		// Each callback gets the answer, true for Yes, and its number prefix shows which dialog
		// answered.
		Assert.Equal(new[] { "1True" }, answers);
		Assert.Equal("Second", Text("Dialog/Panel/Text"));
		Exec("key Mouse1", "wait 1");							// a right click answers no
		Assert.Equal(new[] { "1True", "2False" }, answers);
		d.QueueDialog("Saving", b => answers.Add("3" + b));		// a message has no buttons and closes by itself
		Exec("wait 0.2");
		Assert.Equal("Saving", Text("Dialog/Panel/Text"));
		Assert.False(GameObject.Find("Dialog/Panel/ButtonPanel"));
		Exec("wait 2");
		Assert.Equal("3True", answers[2]);
		// After the wait the message has closed, its callback got true, and the hidden Text reads
		// "".
		Assert.Equal("", Text("Dialog/Panel/Text"));
		// quitting from the title asks first
		Exec("click " + Panel + "Quit", "wait 1", "click Dialog/Panel/ButtonPanel/NoButton", "wait 1");
		// No keeps the game running; only the Yes at 524 sets Engine.Quitting.
		Assert.False(Engine.Quitting);
		Exec("click " + Panel + "Quit", "wait 1", "click Dialog/Panel/ButtonPanel/YesButton", "wait 1");
		Assert.True(Engine.Quitting);
	}

	[Fact]
	public void ViewCuesChainFromTheirCallbackAndWaitInAnyLocale()
	{
		var view = Object.FindObjectsOfType<TitleView>()[0];
		var done = new List<string>();
		CommaDecimal.Run(() =>
		{
			// The cues run under de-DE with a comma decimal mark, so "wait 0.5" must still be read
			// as half a second.
			view.AddCue("wait 0.5");
			view.ExecCue(() =>
			{
				done.Add("first");
				view.AddCue("wait 0.1");								// the next sequence, queued and started by the callback
				view.ExecCue(() => done.Add("second"));
			});
			// 1.5 s of engine time covers both waits, 0.5 + 0.1, including the second cue, which
			// starts only from the first callback.
			Engine.Run(1.5f);
		});
		Assert.Equal(new[] { "first", "second" }, done);
	}

	/// <summary>
	/// Tapped is the smallest ControlBase that opens ready for input: OnOpen unlocks input and ends
	/// the modal event, so clicks reach OnClick and are counted.
	/// </summary>
	class Tapped : ControlBase
	{
		public int clicks;
		public override void OnOpen() { OnUnlockInput(); EndModelEvent(); }
		public override void OnClose() { }
		public override void OnKeyUpdate() { }
		public override void OnClick() { clicks++; }
	}

	[Fact]
	public void AHeldTouchClicksTheActivePanelOnce()
	{
		// The canvas, canvas group and raycaster are placed on the panel alongside Tapped before
		// it is added as a modal.
		var go = new GameObject("Tapped", typeof(Canvas), typeof(CanvasGroup), typeof(UnityEngine.UI.GraphicRaycaster), typeof(Tapped));
		CoreModalControl.Instance.addModal(go);
		CoreModalControl.Instance.activeModal(go);
		// The touch is held for a whole second, yet clicks must read 1: a held touch does not
		// repeat.
		Exec("wait 0.5", "hold Touch", "wait 1", "release Touch");
		Assert.Equal(1, go.GetComponent<Tapped>().clicks);
	}

	[Fact]
	public void QuitWithTheDialogOptionOffQuitsAtOnce()
	{
		// With quitDialog off, Quit sets Engine.Quitting without any dialog to answer.
		gameDatas.Instance.optoinData.defaultOption.quitDialog = false;
		Exec("click " + Panel + "Quit", "wait 1");
		Assert.True(Engine.Quitting);
	}
}
