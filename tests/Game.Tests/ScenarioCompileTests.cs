// AvgXmlDecoder compiles a script into cuts.
using System;
using System.IO;
using System.Linq;
using AvgSystem;
using Xunit;

public class ScenarioCompileTests : IDisposable
{
	readonly string dir = Path.Combine(Path.GetTempPath(), "gametests-" + Guid.NewGuid().ToString("N"));

	public ScenarioCompileTests() { Directory.CreateDirectory(dir); }
	public void Dispose() { Directory.Delete(dir, true); }

	avgViewControlRoot Compile(string main, string sub = "")
	{
		File.WriteAllText(dir + "/sub.txt", sub);
		File.WriteAllText(dir + "/main.txt", main);
		return new AvgXmlDecoder().getDecodeExec(dir + "/main.txt");
	}

	[Fact]
	public void ScriptCompilesToExpectedCuts()
	{
		avgViewControlRoot r = null;
		CommaDecimal.Run(() => r = Compile(@"<Scenario event=""onFile"">
<?FILETAG tagA?>
<?SUBTITLE Chapter 1?>
<Cut type=""new"">
<Name>Mia</Name>
<Text>Hello;, </Text>
<Sprite_0 file=""ch"" pos=""0.5x0x0""/>
</Cut>
<Cut type=""exp"">
<Sound_0 file=""se""/>
</Cut>
<?LABEL TOP?>
<Cut type=""over"">
<Text>Second</Text>
</Cut>
<Cut type=""select"">
<Select_0 label=""A"">Go A</Select_0>
<Select_1 label=""B"" enable=""false"">Go B</Select_1>
</Cut>
<?IF check 1 A,B?>
<?IF check 1 A,B 2?>
<?EXEC hook x,y?>
<?EXEC hook?>
<?GOTO TOP?>
<?GOTO L2 other?>
<?GOSUB SUB?>
<?RETURN?>
<?QUIT?>
<?QUIT next?>
<?IMPORT sub.txt?>
</Scenario>", @"<Cut type=""new"">
<Text>Imported</Text>
</Cut>"));
		var c = r.cuts;
		Assert.Equal(15, c.Count);
		Assert.Equal(15, r.count);
		Assert.Equal("onFile", r.fileEvent);
		// display cut: trimmed text, tags of the file; the exp cut extends it instead of adding one
		Assert.Equal(("Mia", "Hello", "tagA", "Chapter 1"), (c[0].window.name, c[0].window.text, c[0].fileTag, c[0].subTitle));
		Assert.Equal("se", Assert.Single(c[0].audio.sound).file);
		Assert.Equal((0.5f, 0f, 0.5f, 989.092f), (c[0].mainimage[0].pivot.x, c[0].mainimage[0].pivot.y, c[0].mainimage[0].transform.position.x, c[0].mainimage[0].transform.position.z));
		// LABEL: a control cut whose index the label maps to
		Assert.True(c[1].controlCut);
		Assert.Equal(1, r.labels["TOP"]);
		// over: inherits the sprite, blanks the name it does not give
		Assert.Equal(("", "Second", "ch", false), (c[2].window.name, c[2].window.text, c[2].mainimage[0].image, c[2].controlCut));
		// select: keeps the question text, lists the choices
		Assert.True(c[3].select_enable);
		Assert.Equal("Second", c[3].window.text);
		Assert.Equal(new[] { "0 A Go A True", "1 B Go B False" }, c[3].select.Select(s => s.id + " " + s.jumplabel + " " + s.text + " " + s.enable));
		// IF / EXEC: pre events, branching only with labels
		Assert.Equal("check|1|True|A,B|-1", Ev(c[4]));
		Assert.Equal("check|1|True|A,B|2", Ev(c[5]));
		Assert.Equal("hook|x,y|False||-1", Ev(c[6]));
		Assert.Equal("hook||False||-1", Ev(c[7]));
		// jumps, calls and quits
		Assert.Equal(new[] { "TOP||0|", "L2|other|0|", "SUB||1|", "||2|", "QUIT||0|", "QUIT||0|next" },
			c.Skip(8).Take(6).Select(x => x.jumplabel + "|" + x.jumpfile + "|" + x.controlCall + "|" + x.jumpOtption));
		Assert.True(c.Skip(4).Take(10).All(x => x.controlCut));
		// IMPORT: inserted where it stands; the imported file starts with no FILETAG
		Assert.Equal(("Imported", ""), (c[14].window.text, c[14].fileTag));
	}

	static string Ev(avgViewControlData d)
	{
		var e = d.preEvent;
		return e.func + "|" + string.Join(",", e.option) + "|" + e.returnType + "|" + string.Join(",", e.label) + "|" + e.testMode;
	}

	[Fact]
	public void LineBlockIsStoredAndLineInATextIsPlainText()
	{
		File.WriteAllText(dir + "/main.txt", "<Scenario>\n<?LINE greet?>\nHello\nthere\n<?ENDLINE?>\n<Cut type=\"new\">\n<Text>We are ONLINE now.</Text>\n</Cut>\n"
			+ "<Cut type=\"over\">\n<Text>Still here.</Text>\n</Cut>\n</Scenario>");
		var comps = new System.Collections.Generic.Dictionary<string, string[]>();
		new AvgXmlDecoder().setImportTxt(dir + "/main.txt", new System.Collections.Generic.List<string>(), comps);
		Assert.Equal(new[] { "Hello", "there" }, comps["greet"]);
		Assert.Equal(2, new AvgXmlDecoder().getDecodeExec(dir + "/main.txt").cuts.Count);
	}

	[Fact]
	public void BrokenScriptFailsAtTheBrokenCut()
	{
		Assert.Throws<FormatException>(() => Compile("<Scenario>\n<Cut type=\"new\">\n<Text>never closed</Text>\n</Scenario>"));
		// a bad value fails the file, naming the line of its cut
		var e = Assert.Throws<FormatException>(() => Compile("<Scenario>\n<Cut type=\"new\">\n<Text>a</Text>\n</Cut>\n<Cut type=\"new\">\n<FollowCamera enable=\"yes\"/>\n</Cut>\n</Scenario>"));
		Assert.StartsWith(dir + "/main.txt(5): ", e.Message);
	}
}
