// Job 10: the info log (lines appear in order and time out in order, also after a clear during an exit) and the text-view box paging through a CSV block.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[Collection("engine")]
public class OverlayTests : EngineTest
{
	[Fact]
	public void InfoLogLinesAppearAndTimeOutInOrder()
	{
		var (log, lines) = InfoLog();
		log.QueueDialog("first");
		log.QueueDialog("second");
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
		log.ClearLog();
		log.QueueDialog("b");
		Engine.Run(1.3f);
		Assert.Equal(new[] { "b" }, Shown(lines));
		Engine.Run(0.6f);
		Assert.Empty(Shown(lines));
	}

	static (InformationLogControl, GameObject) InfoLog()
	{
		InformationLogControl log = null;
		GameObject lines = null;
		Scene(() =>
		{
			log = Build.Add<InformationLogControl>("InfoLog");
			var line = Build.Obj("InfoLog/LogLine", typeof(CanvasGroup), typeof(InformationLogHandler));
			Build.Obj("InfoLog/LogLine/Text", typeof(Text));
			line.GetComponent<InformationLogHandler>().ResetControlComponents();
			lines = Build.Obj("InfoLog/LogLines");
			Build.Set(log, "m_LogLine", line);
			Build.Set(log, "m_LogLines", lines);
			log.TimeOut = 1f;
		});
		return (log, lines);
	}

	static string[] Shown(GameObject lines)
	{
		return lines.GetComponentsInChildren<InformationLogHandler>().Select(h => h.transform.Find("Text").GetComponent<Text>().text).ToArray();
	}

	static float[] Ys(GameObject lines)
	{
		return lines.GetComponentsInChildren<InformationLogHandler>().Select(h => h.GetComponent<RectTransform>().anchoredPosition.y).ToArray();
	}

	[Fact]
	public void TextViewPagesThroughCsvBlock()
	{
		Directory.CreateDirectory(Dir + "/Resources/text");
		File.WriteAllBytes(Dir + "/Resources/face.png", SampleData.Png());
		File.WriteAllText(Dir + "/Resources/text/talk.csv",
			"// id,img,pos,img,pos,img,pos,sound,name,text\r\nskip,,,,,,,,A,not this\r\nintro,face,140x0x1x1x0,,,,,,Mia,Hello;world\r\n,,,,,,,,Mia,Second\r\noutro,,,,,,,,Ken,Other\r\n");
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
		Assert.False(tv.gameObject.activeSelf);
		int closed = 0;
		tv.setViewDataFile("text/talk", "intro");
		tv.showTextData(() => closed++);
		Assert.True(tv.gameObject.activeSelf);
		Assert.Equal("Hello\nworld\n", text.text);
		Assert.True(face.enabled);
		Assert.Equal(new Vector2(140, 0), face.GetComponent<RectTransform>().anchoredPosition);
		Input.Down("Return");
		Engine.Run(0.1f);
		Assert.Equal("Second\n", text.text);
		Assert.False(face.enabled);						// a row without an image hides the last one
		Input.Down("Space");
		Engine.Run(0.1f);
		Assert.False(tv.gameObject.activeSelf);			// the block ends before the next id
		Assert.Equal(1, closed);
		tv.hideTextData();
		Assert.Equal(1, closed);						// the callback runs once
	}
}
