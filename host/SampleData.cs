// The editor's part of the host: a small sample game written at start (scenario, node graph, placeholder assets).
using System;
using System.IO;
using System.Text;
using UnityEngine;
using AvgSystem;
using RootManagers;

public static class SampleData
{
	/// <summary>Scenario file name (StreamingAssets/&lt;loadDataDir&gt;/sample.bytes).</summary>
	public const string Scenario = "sample";
	/// <summary>Scene tag the scenario records (FILETAG + SaveFileTag), for the scene list.</summary>
	public const string SceneTag = "scene01";
	/// <summary>CG shown in the scenario (background in the saved-image folder), for the CG gallery.</summary>
	public const string Cg = "ev01";

	// One short scenario in AvgXmlDecoder's format.
	const string Script = @"<Scenario>
<?FILETAG {TAG}?>
<Cut type=""new"">
<Bgm file=""bgm/bgm01""/>
<BgSprite_0 file=""{CGDIR}/{CG}""/>
<Sprite_0 file=""chara/ch01"" pos=""0x0x0""/>
<Voice file=""voice/v001""/>
<Name>Mia</Name>
<Text>Welcome to the sample story.</Text>
</Cut>
<Cut type=""over"">
<Sound_0 file=""se/se01""/>
<Name>Mia</Name>
<Text>This line plays a sound.</Text>
<SaveFileTag/>
</Cut>
<Cut type=""over"">
<PreEvent func=""ReplaceText"" arg=""OLD,changed by a hook""/>
<Name>Mia</Name>
<Text>This text was OLD.</Text>
</Cut>
<?EXEC testEvent?>
<Cut type=""select"">
<Text>Which way?</Text>
<Select_0 label=""LEFT"">Go left</Select_0>
<Select_1 label=""RIGHT"">Go right</Select_1>
</Cut>
<?LABEL LEFT?>
<Cut type=""over"">
<Name>Mia</Name>
<Text>You went left.</Text>
</Cut>
<?GOSUB SUB?>
<Cut type=""over"">
<Name>Mia</Name>
<Text>Back from the side path.</Text>
</Cut>
<?GOTO JOIN?>
<?LABEL RIGHT?>
<Cut type=""over"">
<Name>Mia</Name>
<Text>You went right.</Text>
</Cut>
<?GOTO JOIN?>
<?LABEL SUB?>
<Cut type=""over"">
<Name>Mia</Name>
<Text>A short side path.</Text>
</Cut>
<?RETURN?>
<?LABEL JOIN?>
<Cut type=""over"">
<Name>Mia</Name>
<Text>The end.</Text>
</Cut>
</Scenario>
";

	public static void Write(string dir)
	{
		string cgdir = new AvgOptionDataSet().savedImageDir;
		// placeholder assets named by the data
		foreach (var n in new[] { cgdir + "/" + Cg, "chara/ch01", "helpimage/help01", "helpimage/help02" })
			Save(dir + "/Resources/" + n + ".png", Png());
		foreach (var n in new[] { "bgm/bgm01", "voice/v001", "se/se01" })
			Save(dir + "/Resources/" + n + ".wav", Wav(8000));

		// scenario: source text -> AvgXmlDecoder -> binaryLoad under StreamingAssets/<loadDataDir>
		string src = dir + "/scenario/" + Scenario + ".txt";
		Save(src, Encoding.UTF8.GetBytes(Script.Replace("{TAG}", SceneTag).Replace("{CGDIR}", cgdir).Replace("{CG}", Cg)));
		WriteScenario(src);

		// node graph
		var sys = new NodeEditSystemData();
		sys.saveTitle.AddRange(new[] { string.Empty, "Sample story" });
		sys.sceneTypes.Add(new NodeType { Types = "none" });
		sys.sceneTypes.Add(new NodeType { Types = "avg", Events = "SetAvgStarter", Files = SceneAvg.Name });
		sys.gameVersions.gameMajor = 1;
		sys.gameVersions.gameString = "sample";
		var ed = new NodeEditData(sys);
		var title = ed.nodeCreate(0, 0, "title", sys);		// 0: boot -> title
		title.data.sceneName = RootManager.titleSceneName;
		var avg = Story(ed, sys, "story");					// 1: new game
		var back = ed.nodeCreate(0, 100, "end", sys);		// 2: back to the title
		back.data.sceneName = RootManager.titleSceneName;
		var debug = Story(ed, sys, "debug");				// 3: title's debug start
		ed.idcounter = 1500;
		var tutorial = Story(ed, sys, "tutorial");			// 1500: title's tutorial
		title.ConnectTo(avg, 0);
		foreach (var n in new[] { avg, debug, tutorial }) n.ConnectTo(back, 0);
		string data = Application.streamingAssetsPath + "/data/";
		binaryLoad.SaveToBinaryFileZip(sys, data + "nodesystem.dat");
		binaryLoad.SaveToBinaryFileZip(new NodeEditDataSave(ed), data + sys.startNode + ".dat");
	}

	/// <summary>Compiles the scenario source src and saves it as StreamingAssets/&lt;loadDataDir&gt;/sample.bytes.</summary>
	public static void WriteScenario(string src)
	{
		var root = new AvgXmlDecoder().getDecodeExec(src);
		if (root.cuts.Count == 0) Debug.LogError("sample scenario did not compile");
		binaryLoad.SaveToBinaryFileZip(root, Application.streamingAssetsPath + "/" + new AvgOptionDataSet().loadDataDir + "/" + Scenario + ".bytes");
	}

	static Node Story(NodeEditData ed, NodeEditSystemData sys, string name)
	{
		var n = ed.nodeCreate(0, 50, name, sys);
		n.data.sceneType = 1;
		n.data.sceneOption = Scenario;
		n.data.saveTitle = 1;
		return n;
	}

	static void Save(string file, byte[] b)
	{
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		File.WriteAllBytes(file, b);
	}

	// a 1x1 white PNG
	public static byte[] Png()
	{
		return Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4//8/AAX+Av4N70a4AAAAAElFTkSuQmCC");
	}

	// a silent 16-bit mono WAV of n samples at 8 kHz
	static byte[] Wav(int n)
	{
		var m = new MemoryStream();
		var w = new BinaryWriter(m);
		w.Write(Encoding.ASCII.GetBytes("RIFF")); w.Write(36 + n * 2); w.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
		w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(16000); w.Write((short)2); w.Write((short)16);
		w.Write(Encoding.ASCII.GetBytes("data")); w.Write(n * 2); w.Write(new byte[n * 2]);
		return m.ToArray();
	}
}
