// Scenario play and the backlog, through the host's sample game.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// These tests run in the "engine" collection with parallelization off, so none runs alongside
/// another engine test.
/// </summary>
[Collection("engine")]
public class ScenarioPlayTests : HostTest
{
	const string W = "AvgUiControl/WindowHandler/windowImage/";

	/// <summary>
	/// The tests expect white for a line not read before and (0.7, 0.85, 1) for a line already
	/// read.
	/// </summary>
	static Color Colour() { return GameObject.Find(W + "Text").GetComponent<Text>().color; }

	[Fact]
	public void LinesFollowClicksChoiceAndCallThenTheEndGoesToTitle()
	{
		NewGame();
		Exec("click AvgUiControl/CanvasUIHandler/SystemButton/WindowOffButton", "wait 0.5");	// hide the window and bring it back
		// Text returns "" for an inactive Text, so this proves the window really is hidden.
		Assert.Equal("", Text(W + "Text"));
		Exec("click AvgUiControl/WindowOnButton", "wait 0.5");
		var seen = new List<string> { Line() };
		// First plus three clicks reaches the fourth line, the question, where the two choices
		// appear.
		for (int i = 0; i < 3; i++) { Next(); seen.Add(Line()); }
		Assert.Equal(new[] { "Go left", "Go right" }, new[] { Text("avgPrefab/SelectHandler/Select0/Text"), Text("avgPrefab/SelectHandler/Select1/Text") });
		Exec("click avgPrefab/SelectHandler/Select0", "wait 1");
		seen.Add(Line());
		// The side path is a call. Its third line, "Back from the side path", shows that control
		// returns to the cut after the call.
		for (int i = 0; i < 3; i++) { Next(); seen.Add(Line()); }
		Assert.Equal(new[] { First, "Mia: This line plays a sound.", "Mia: This text was changed by a hook.", "Mia: Which way?",
			"Mia: You went left.", "Mia: A short side path.", "Mia: Back from the side path.", "Mia: The end." }, seen);
		// One click past the last line leaves the story, and Until waits for the title to take
		// input.
		Next();
		Assert.True(Host.Until(AtTitle));
	}

	[Fact]
	public void AChoiceWithoutLabelGoesOnToTheNextCut()
	{
		string src = Dir + "/scenario/nolabel.txt";
		System.IO.File.WriteAllText(src, "<Scenario>\n<Cut type=\"new\"><Name>Mia</Name><Text>Pick one.</Text></Cut>\n"
			+ "<Cut type=\"select\"><Text>Which?</Text><Select_0>A</Select_0><Select_1>B</Select_1></Cut>\n"
			+ "<Cut type=\"over\"><Name>Mia</Name><Text>Right after.</Text></Cut>\n<Cut type=\"over\"><Name>Mia</Name><Text>Later.</Text></Cut>\n</Scenario>");
		SampleData.WriteScenario(src);
		Exec("click Title/Title_Panel/Panel/Start");
		Assert.True(Host.Until(() => Line() == "Mia: Pick one." && Host.Ready()));
		Next();
		Exec("click avgPrefab/SelectHandler/Select0", "wait 1");
		// The choices carry no label, so picking one continues at the cut straight after the
		// select.
		Assert.Equal("Mia: Right after.", Line());
	}

	[Fact]
	public void AJumpToALabelInAnotherFileOrToASceneGoesThereAndAMissingFileEndsTheStory()
	{
		// bytes is the folder named by loadDataDir under streaming assets, where compiled scripts
		// are written as .bytes files.
		string src = Dir + "/scenario/", bytes = Application.streamingAssetsPath + "/" + new AvgOptionDataSet().loadDataDir + "/";
		System.IO.File.WriteAllText(src + "main.txt", "<Scenario>\n<Cut type=\"new\"><Name>Mia</Name><Text>Here.</Text></Cut>\n<?GOTO L2 other?>\n</Scenario>");
		System.IO.File.WriteAllText(src + "other.txt", "<Scenario>\n<Cut type=\"new\"><Name>Ken</Name><Text>Top.</Text></Cut>\n<?LABEL L2?>\n"
			+ "<Cut type=\"new\"><Name>Ken</Name><Text>At L2.</Text></Cut>\n<?GOTO scene " + SceneExtra.Name + "?>\n</Scenario>");
		SampleData.WriteScenario(src + "main.txt");
		// other.txt is compiled straight into other.bytes so that main's GOTO to file "other" can
		// load it.
		binaryLoad.SaveToBinaryFileZip(new AvgSystem.AvgXmlDecoder().getDecodeExec(src + "other.txt"), bytes + "other.bytes");
		Exec("click Title/Title_Panel/Panel/Start");
		Assert.True(Host.Until(() => Line() == "Mia: Here." && Host.Ready()));
		// One click runs GOTO L2 other, which skips other's first cut "Top." and lands on the cut
		// after the label.
		Next();
		Assert.True(Host.Until(() => Line() == "Ken: At L2."));
		Next();
		// The scene GOTO opens the extra scene, and its return button's text shows once that scene
		// is up.
		Assert.True(Host.Until(() => Text("ExtraControl/Panel/Main/ButtonRet/Text") != "" && Host.Ready()));
		Exec("click ExtraControl/Panel/Main/ButtonRet");
		Assert.True(Host.Until(AtTitle));
		// With the story's compiled file gone, Start finds nothing to play. After the wait, the
		// title is still shown.
		System.IO.File.Delete(bytes + SampleData.Scenario + ".bytes");
		Exec("click Title/Title_Panel/Panel/Start", "wait 3");
		Assert.True(Host.Until(AtTitle));
	}

	[Fact]
	public void AutoAndSkipAdvanceAndReadLinesAreColoured()
	{
		NewGame();
		Assert.Equal(Color.white, Colour());
		Exec("click AvgUiControl/CanvasUIHandler/ControlButton/AutoToggle");
		// Until gets a larger limit of 30 here, because auto advances by itself through several
		// lines.
		Assert.True(Host.Until(() => Line() == "Mia: Which way?", 30));		// auto runs up to the choice
		Exec("click avgPrefab/SelectHandler/Select1");
		Assert.True(Host.Until(() => Line() == "Mia: You went right."));
		Exec("wait 3");
		Assert.Equal("Mia: You went right.", Line());						// a choice ends auto
		Exec("click AvgUiControl/CanvasUIHandler/ControlButton/AutoToggle");
		Assert.True(Host.Until(AtTitle, 30));								// auto plays on to the end
		// The first run chose right, so the left branch was never read. That is why the line at
		// 277 is white even though the earlier lines were coloured as read.
		NewGame();														// and a new game starts clean
		Assert.Equal(new Color(0.7f, 0.85f, 1f, 1f), Colour());				// read before
		Exec("click AvgUiControl/CanvasUIHandler/ControlButton/SkipButton");
		Assert.True(Host.Until(() => Line() == "Mia: Which way?"));
		Exec("click avgPrefab/SelectHandler/Select0", "wait 2");
		Assert.Equal("Mia: You went left.", Line());							// a choice ends skip
		Assert.Equal(Color.white, Colour());
		Host.Setup(Dir);												// restart
		NewGame();
		gameDatas.Instance.systemData.avgDataControl.readLog[SampleData.Scenario].Remove(2);	// the third line is unread again
		Exec("click AvgUiControl/CanvasUIHandler/ControlButton/SkipButton", "wait 2");
		Assert.Equal("Mia: This text was changed by a hook.", Line());		// skip stops at an unread line
	}

	[Fact]
	public void BacklogListsShownLinesNewestLastAndScrollsToTheSelectedRow()
	{
		NewGame();
		Next();
		Next();
		// Two clicks show three lines, and seven entries are appended straight to scenarioLog, so
		// the backlog has ten rows.
		for (int i = 4; i <= 10; i++) gameDatas.Instance.avgDataUser.scenarioLog.Add(new AvgSystem.avgDataControlUser.SCENARIOLOG("Ken", "line " + i, ""));
		Exec("click AvgUiControl/CanvasUIHandler/SystemButton/LogButton", "wait 1");
		var block = GameObject.Find("avgPrefab/CanvasLogControl/LogLines/ListPanel").GetComponent<RectTransform>();
		// Only active children count as rows.
		var rows = block.transform.Cast<Transform>().Where(r => r.gameObject.activeSelf).ToArray();
		Assert.Equal(new[] { First, "Mia: This line plays a sound.", "Mia: This text was changed by a hook.", "Ken: line 4" },
			rows.Take(4).Select(r => r.Find("NameText").GetComponent<Text>().text + ": " + r.Find("Text").GetComponent<Text>().text));
		// Rows sit 60 apart going down: row i is at -60·i, from 0 down to -540.
		Assert.Equal(Enumerable.Range(0, 10).Select(i => -60f * i), rows.Select(r => r.GetComponent<RectTransform>().anchoredPosition.y));
		// only the voiced line offers its voice again
		Assert.Equal(new[] { true, false, false }, rows.Take(3).Select(r => r.Find("VoiceImage").gameObject.activeSelf));
		Assert.Equal(rows[9].gameObject, UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject);	// the newest, scrolled into the five-row area
		// A block offset of 300 = 60·5 moves rows 5–9 (at -300 to -540) to 0 to -240, which puts
		// the newest row in the five-row view.
		Assert.Equal(300f, block.anchoredPosition.y);
		for (int i = 0; i < 5; i++) Exec("key Up");
		Assert.Equal(rows[4].gameObject, UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject);
		// Five Ups move from row 9 to row 4, and the offset of 240 = 60·4 brings row 4 to the top
		// of the view.
		Assert.Equal(240f, block.anchoredPosition.y);
		Exec("click avgPrefab/CanvasLogControl/CloseButton", "wait 1");
		// Closing the log leaves the list with no children at all, inactive ones included.
		Assert.Empty(block.transform.Cast<Transform>());
	}
}
