// RootManager walks the node graph: Pre hooks that skip (1) or end (2) a node, a sub-graph call (mode 7) and its return (mode 6),
// a node whose scene type is past the list but that names its own scene.
using System.Collections.Generic;
using System.Reflection;
using RootManagers;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[Collection("engine")]
public class StoryGraphTests : HostTest
{
	static Node Add(NodeEditData ed, NodeEditSystemData sys, string name, int type, params string[] options)
	{
		var n = ed.nodeCreate(0, 0, name, sys);
		n.data.sceneType = type;
		n.data.sceneOption = SampleData.Scenario;
		n.data.options.AddRange(options);
		return n;
	}

	[Fact]
	public void GraphSkipsEndsCallsSubGraphAndReturnsToTitle()
	{
		Assert.Equal(1500, RootManager.GetNodeNo("tutorial"));			// a node named in the sample graph: its id, not its place
		Assert.Equal(-1, RootManager.GetNodeNo("none"));
		var sys = RootManager.nodesystemdatas;
		var main = new NodeEditData(sys);
		var title = Add(main, sys, "title", 0);
		title.data.sceneName = RootManager.titleSceneName;
		var call = Add(main, sys, "call", 0);
		call.data.nodeModeType = 7;
		call.data.subFile = "sub";
		var end = Add(main, sys, "end", 9);									// a type past the list, with its own scene
		end.data.sceneName = RootManager.titleSceneName;
		title.ConnectTo(call, 0);
		call.ConnectTo(end, 0);
		var sub = new NodeEditData(sys);
		var skipped = Add(sub, sys, "skipped", 1, "SetDebugRoot@next");		// Pre returns 1: no scene
		var ended = Add(sub, sys, "ended", 1, "SetInterMission@");			// Pre returns 2: ends at once
		var ret = Add(sub, sys, "ret", 0);
		ret.data.nodeModeType = 6;
		skipped.ConnectTo(ended, 0);
		ended.ConnectTo(ret, 0);
		string data = Application.streamingAssetsPath + "/data/";
		binaryLoad.SaveToBinaryFileZip(new NodeEditDataSave(main), data + sys.startNode + ".dat");
		binaryLoad.SaveToBinaryFileZip(new NodeEditDataSave(sub), data + "sub.dat");
		typeof(RootManager).GetField("backupFile", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, "none");

		Exec("click Title/Title_Panel/Panel/Start");
		var nodes = new List<string>();
		var scenes = new HashSet<string>();
		Assert.True(Host.Until(() =>
		{
			var name = gameDatas.Instance.rootManagerSave.NodeName;
			if (name != "" && (nodes.Count == 0 || nodes[nodes.Count - 1] != name)) nodes.Add(name);
			scenes.Add(SceneManager.GetActiveScene().name);
			return nodes.Contains("end") && Text("Title/UiPanel/GameText") != "" && Host.Ready();
		}, 30));
		Assert.Equal(new[] { "title", "call", "skipped", "ended", "ret", "end" }, nodes);
		Assert.DoesNotContain(SceneAvg.Name, scenes);
		Assert.Empty(gameDatas.Instance.rootManagerSave.stackList);
		Assert.Equal(sys.startNode, gameDatas.Instance.rootManagerSave.currentNode.file);
	}
}
