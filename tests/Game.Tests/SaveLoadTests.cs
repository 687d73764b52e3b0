// Save/load through the save screen, a restart, delete, and quick save/load.
using UnityEngine;
using Xunit;

/// <summary>
/// The "engine" collection is defined with parallelization off, so these tests run one at a time
/// against the shared engine.
/// </summary>
[Collection("engine")]
public class SaveLoadTests : HostTest
{
	const string W = "AvgUiControl/WindowHandler/windowImage/Text", Sys = "AvgUiControl/CanvasUIHandler/SystemButton/";
	/// <summary>
	/// Slot1 ends in a slash so child paths such as TextTitle can be appended; clicking the slot
	/// itself takes TrimEnd('/') to drop that slash.
	/// </summary>
	const string B = "SaveLoad/Panel/ButtonPanel/", Slot1 = "SaveLoad/Panel/ListPanel/saveload_1/", Yes = "Dialog/Panel/ButtonPanel/YesButton";
	const string Sound = "This line plays a sound.", Hook = "This text was changed by a hook.";

	[Fact]
	public void SaveListsSlotAndLoadsAfterRestartThenDeletes()
	{
		NewGame();
		Next();
		gameDatas.Instance.startPlayTimes = System.DateTime.Now;
		// Play time shows hours past 24, so 25 h 2 m 3 s should read 25:02:03 plus the few seconds
		// this session adds.
		gameDatas.Instance.gamePlayTimes = new System.TimeSpan(25, 2, 3).Ticks;	// played before this session
		Exec("click " + Sys + "SaveButton", "wait 1", "click SaveLoad/Panel/ListPanel/saveload_0");
		// Exec would fail the test on a click that reaches nothing, so the raw reply is asserted
		// non-empty: with saveload_0 selected, the exec button takes no click.
		Assert.NotEqual("", Host.Exec("click " + B + "ButtonExec"));	// the quick slot takes no save from here
		Exec("click " + Slot1.TrimEnd('/'), "click " + B + "ButtonExec", "wait 1");
		Assert.Equal("保存しますか?", Text("Dialog/Panel/Text"));
		Exec("click " + Yes, "wait 2");
		Assert.Equal("Sample story", Text(Slot1 + "TextTitle").Trim());
		// StartsWith leaves the last digit of the seconds open, because the session adds real
		// seconds to the preset 25:02:03.
		Assert.StartsWith("プレイ時間 25:02:0", Text(Slot1 + "TextTime"));
		// Exec on the now-filled slot brings up a different prompt, and the test leaves it
		// unanswered.
		Exec("click " + B + "ButtonExec", "wait 1");
		Assert.Equal("上書きしますか?", Text("Dialog/Panel/Text"));

		Host.Setup(Dir);												// restart
		Exec("click Title/Title_Panel/Panel/Load", "wait 1");
		Assert.Equal("Sample story", Text(Slot1 + "TextTitle").Trim());
		Exec("click " + Slot1.TrimEnd('/'), "click " + B + "ButtonExec", "wait 1", "click " + Yes);
		// The save was made one click after the first line, so loading lands on the second line,
		// Sound.
		Assert.True(Host.Until(() => Text(W) == Sound && Host.Ready()));
		// The check is at least, not equal, because time played since the load adds to the saved
		// total.
		Assert.True(gameDatas.Instance.gamePlayTimes >= new System.TimeSpan(25, 2, 3).Ticks);	// play time goes on
		Next();
		Assert.Equal(Hook, Text(W));
		Assert.Equal(new[] { "Welcome to the sample story.", Sound, Hook }, gameDatas.Instance.avgDataUser.scenarioLog.ConvertAll(l => l.text));	// the backlog has the saved line once

		Exec("click " + Sys + "LoadButton", "wait 1", "click " + Slot1.TrimEnd('/'), "click " + B + "ButtonDel", "wait 1", "click " + Yes, "wait 2");
		Assert.Equal("セーブデータがありません", Text(Slot1 + "TextTitle"));
		// A second restart shows that the delete reached the disk and not just the open screen.
		Host.Setup(Dir);
		Exec("click Title/Title_Panel/Panel/Load", "wait 1");
		Assert.Equal("セーブデータがありません", Text(Slot1 + "TextTitle"));
	}

	[Fact]
	public void QuickSaveAndQuickLoad()
	{
		NewGame();
		Next();
		Exec("click " + Sys + "QSaveButton", "wait 1");
		Assert.Equal("クイックセーブしますか?", Text("Dialog/Panel/Text"));
		Exec("click " + Yes, "wait 2");
		Next();
		Assert.Equal(Hook, Text(W));
		Exec("click " + Sys + "QLoadButton", "wait 1", "click " + Yes);
		Assert.True(Host.Until(() => Text(W) == Sound && Host.Ready()));
	}

	[Fact]
	public void ThumbnailIsTakenOnASmallerScreen()
	{
		var view = GameObject.Find("SaveLoad").GetComponent<SaveLoadView>();
		// snapScreen is an enumerator that the test steps by hand rather than running as a
		// coroutine.
		var snap = view.snapScreen();
		snap.MoveNext();												// the wait for the end of the frame
		Screen.SetResolution(1024, 576, false);
		// The capture runs while the screen is 1024×576, and finally restores 1280×720 even if it
		// throws.
		try { snap.MoveNext(); } finally { Screen.SetResolution(1280, 720, false); }
		Assert.Equal(Color.black, view.shot.GetPixels()[0]);
	}
}
