// The info log (lines appear in order and time out in order, also after a clear during an exit), the text-view box paging through a CSV block, and an image that lets its sprite go while hidden.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Every test here drives the shared engine, so the collection keeps these tests from running in
/// parallel with other engine tests.
/// </summary>
[Collection("engine")]
public class OverlayTests : EngineTest
{
	[Fact]
	public void InfoLogLinesAppearAndTimeOutInOrder()
	{
		var (log, lines) = InfoLog();
		log.QueueDialog("first");
		log.QueueDialog("second");
		// Lines stack downward one row of 24 apart in the order they were queued: the first at
		// -24, the second at -48.
		Engine.Run(1f);
		Assert.Equal(new[] { "first", "second" }, Shown(lines));
		Assert.Equal(new[] { -24f, -48f }, Ys(lines));
		Engine.Run(0.85f);								// the oldest goes first, the other moves up a row
		Assert.Equal(new[] { "second" }, Shown(lines));
		Assert.Equal(new[] { -24f }, Ys(lines));
		Engine.Run(0.7f);
		Assert.Empty(Shown(lines));
	}

	[Fact]
	public void InfoLogClearedWhileALineLeavesShowsTheNextInFull()
	{
		var (log, lines) = InfoLog();
		log.QueueDialog("a");
		Engine.Run(1.55f);								// "a" has timed out and is leaving
		// The clear lands while "a" is mid-exit; "b", queued right after, must still get its full
		// time on screen and then leave.
		log.ClearLog();
		log.QueueDialog("b");
		Engine.Run(1.3f);
		Assert.Equal(new[] { "b" }, Shown(lines));
		Engine.Run(0.6f);
		Assert.Empty(Shown(lines));
	}

	[Fact]
	public void InfoLogClearedWhileAnotherLogsLineSlidesInStillTimesOut()
	{
		(InformationLogControl log, GameObject lines) a = default, b = default;
		// Both logs live in one scene, so clearing log A must not stop the line that log B is
		// sliding in from timing out.
		Scene(() => { a = AddInfoLog("LogA"); b = AddInfoLog("LogB"); });
		b.log.QueueDialog("b");
		Engine.Run(0.1f);								// "b" is sliding in
		a.log.ClearLog();
		Engine.Run(2f);
		Assert.Empty(Shown(b.lines));
	}

	static (InformationLogControl, GameObject) InfoLog()
	{
		(InformationLogControl, GameObject) r = default;
		Scene(() => r = AddInfoLog("InfoLog"));
		return r;
	}

	static (InformationLogControl, GameObject) AddInfoLog(string name)
	{
		var log = Build.Add<InformationLogControl>(name);
		var line = Build.Obj(name + "/LogLine", typeof(CanvasGroup), typeof(InformationLogHandler));
		Build.Obj(name + "/LogLine/Text", typeof(Text));
		// Called only after the Text child exists, because the handler's object is built before
		// its child.
		line.GetComponent<InformationLogHandler>().ResetControlComponents();
		var lines = Build.Obj(name + "/LogLines");
		Build.Set(log, "m_LogLine", line);
		Build.Set(log, "m_LogLines", lines);
		// A one-second timeout is what the Run durations in the tests above are measured against.
		log.TimeOut = 1f;
		return (log, lines);
	}

	static string[] Shown(GameObject lines)
	{
		// GetComponentsInChildren without includeInactive skips inactive objects, so only lines
		// actually on screen are listed, in hierarchy order.
		return lines.GetComponentsInChildren<InformationLogHandler>().Select(h => h.transform.Find("Text").GetComponent<Text>().text).ToArray();
	}

	static float[] Ys(GameObject lines)
	{
		return lines.GetComponentsInChildren<InformationLogHandler>().Select(h => h.GetComponent<RectTransform>().anchoredPosition.y).ToArray();
	}

	[Fact]
	public void LoadImageReleasesItsSpriteWhileInactive()
	{
		// Host.Prepare(Dir) in the base constructor makes this folder the data root, so the image
		// loads by the resource name "face", without its extension.
		Directory.CreateDirectory(Dir + "/Resources");
		File.WriteAllBytes(Dir + "/Resources/face.png", SampleData.Png());
		Image img = null;
		Scene(() =>
		{
			var h = Build.Add<OnLoadImageHandler>("Picture");
			img = Build.Add<Image>("Picture/Image");
			Build.Set(h, "m_Image", img);
			Build.Set(h, "m_ImageFile", "face");
		});
		var picture = GameObject.Find("Picture");
		picture.SetActive(false);
		// One frame is run while the picture is hidden so that the handler's release of its sprite
		// can take place.
		Engine.Run(0.1f);
		Assert.Null(img.sprite);
		picture.SetActive(true);						// shown again with its image
		Assert.NotNull(img.sprite);
	}

	[Fact]
	public void TextViewPagesThroughCsvBlock()
	{
		Directory.CreateDirectory(Dir + "/Resources/text");
		File.WriteAllBytes(Dir + "/Resources/face.png", SampleData.Png());
		// The leading "//" row is a header. Rows with an empty id continue the block above them,
		// and a row with a new id ("outro") ends it. In "Hello;world" the semicolon becomes a line
		// break, and "140.5x0x1x1x0" gives the image position as its first two fields.
		File.WriteAllText(Dir + "/Resources/text/talk.csv",
			"// id,img,pos,img,pos,img,pos,sound,name,text\r\nskip,,,,,,,,A,not this\r\nintro,face,140.5x0x1x1x0,,,,,,Mia,Hello;world\r\n,,,,,,,,Mia,Second\r\noutro,,,,,,,,Ken,Other\r\n");
		textViewControl tv = null;
		Scene(() =>
		{
			tv = Build.Add<textViewControl>("TextView");
			Build.Obj("TextView/textView_backPanel/textView_backText", typeof(Text));
			foreach (var n in new[] { "textView_Image1", "textView_Image2", "textView_Image3" }) Build.Obj("TextView/" + n, typeof(Image));
			tv.ResetControlComponents();
		});
		var text = tv.transform.Find("textView_backPanel/textView_backText").GetComponent<Text>();
		var face = tv.transform.Find("textView_Image1").GetComponent<Image>();
		// The box starts hidden and is shown only by showTextData.
		Assert.False(tv.gameObject.activeSelf);
		int closed = 0;
		// Running this under a comma-decimal culture means "140.5" must parse to 140.5 whatever
		// the current culture is.
		CommaDecimal.Run(() => { tv.setViewDataFile("text/talk", "intro"); tv.showTextData(() => { tv.setViewDataFile("text/talk", "outro"); tv.showTextData(() => closed++); }); });	// a follow-up box on close
		Assert.True(tv.gameObject.activeSelf);
		Assert.Equal("Hello\nworld\n", text.text);
		Assert.True(face.enabled);
		Assert.Equal(new Vector2(140.5f, 0), face.GetComponent<RectTransform>().anchoredPosition);
		// Return and Space both advance the box by one row.
		Input.Down("Return");
		Engine.Run(0.1f);
		Assert.Equal("Second\n", text.text);
		Assert.False(face.enabled);						// a row without an image hides the last one
		Input.Down("Space");
		Engine.Run(0.1f);
		Assert.Equal("Other\n", text.text);			// the block ends before the next id; the follow-up shows
		Input.Down("Space");
		Engine.Run(0.1f);
		Assert.False(tv.gameObject.activeSelf);
		Assert.Equal(1, closed);
		// Hiding a box that has already closed must not call the close callback again.
		tv.hideTextData();
		Assert.Equal(1, closed);						// the callback runs once
	}
}
