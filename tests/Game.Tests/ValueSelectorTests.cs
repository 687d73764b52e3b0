// Value displays (clamping, placeholders, count-up) and the option selectors (wrap-around, change events).
using System.Collections.Generic;
using CoreSystem;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The "engine" collection runs these tests one at a time. EngineTest gives each a fresh engine and
/// fresh statics.
/// </summary>
[Collection("engine")]
public class ValueSelectorTests : EngineTest
{
	/// <summary>
	/// Make builds a value display on a new object with its own Text, writing the private
	/// m_TextTarget and m_fix fields; the fields used here act as a format string with
	/// placeholders.
	/// </summary>
	static T Make<T>(string fix = null) where T : valueControl
	{
		var go = new GameObject("v");
		var v = go.AddComponent<T>();
		Build.Set(v, "m_TextTarget", go.AddComponent<Text>());
		Build.Set(v, "m_fix", fix);
		return v;
	}

	[Fact]
	public void SetControlClampsBlanksAndCountsUp()
	{
		// "{0}/{1}" renders value/max, so each assert below reads the shown value and its maximum.
		var v = Make<valueSetControl>("{0}/{1}");
		v.Set(150, 100);
		Assert.Equal("100/100", v.TextTarget.text);		// clamped to max
		v.SetMin();
		Assert.Equal("0/100", v.TextTarget.text);
		v.SetMax();
		Assert.Equal("100/100", v.TextTarget.text);
		v.Set(-3.5);
		Assert.Equal("0/100", v.TextTarget.text);		// clamped to min
		// plusOne adds 1 to both shown numbers: Set(0, 99) shows 0+1 and 99+1, "1/100".
		v.plusOne = true;
		v.Set(0, 99);
		Assert.Equal("1/100", v.TextTarget.text);
		v.plusOne = false;
		v.max1 = 0;
		v.zeroNone = true;
		// Setting max1 and zeroNone alone redraws the text. With both values zero, each
		// placeholder is blanked, which leaves only the slash.
		Assert.Equal("/", v.TextTarget.text);			// both zero: placeholders blanked
		v.Set2(0, 5, 3, 10);
		Assert.Equal("0/5", v.TextTarget.text);			// the second value is not zero: kept
		v.zeroNone = false;
		v.Set(40, 100);
		// SetAnimeted counts from 40 up to 100 over 0.5 s.
		v.SetAnimeted(100, 0.5f);
		Assert.Equal("40/100", v.TextTarget.text);		// starts from the old value
		Engine.Run(0.25f);
		int mid = int.Parse(v.TextTarget.text.Split('/')[0]);
		// Halfway, at 0.25 s, a linear count would read 70. The range 55–85 allows for frame
		// timing.
		Assert.InRange(mid, 55, 85);
		// By 0.65 s in all, the count is past its 0.5 s, so it rests at the target.
		Engine.Run(0.4f);
		Assert.Equal("100/100", v.TextTarget.text);
		v.Set(40);
		v.SetAnimeted(100, 0.5f);
		Engine.Run(0.25f);
		v.SetAnimeted(100, 0.5f);						// the same target again mid-count: it ends there, not short of it
		Engine.Run(0.1f);
		Assert.Equal("100/100", v.TextTarget.text);
	}

	[Fact]
	public void OtherDisplaysFormatTheirValues()
	{
		var cls = Make<valueClassControl>();
		Build.Set(cls, "m_ClassName", new List<string> { "low", "mid" });
		Build.Set(cls, "m_ClassNum", new List<int> { 10, 50 });
		Build.Set(cls, "m_ClassColor", new List<Color> { new Color(1, 0, 0), new Color(0, 1, 0) });
		// A class matches when the value is at most its number: 30 matches only mid (≤50), 5
		// matches both, and 80 matches none.
		cls.Set(30);
		Assert.Equal(("mid", new Color(0, 1, 0)), (cls.TextTarget.text, cls.TextTarget.color));
		cls.Set(5);
		Assert.Equal("mid", cls.TextTarget.text);		// the last matching class wins
		cls.Set(80);
		// With no class matched, the text is empty and the colour goes back to white.
		Assert.Equal(("", Color.white), (cls.TextTarget.text, cls.TextTarget.color));

		var sta2 = Make<valueSta2Control>();
		sta2.Set2(5, 8);
		// Set2 shows the first value, then the change to the second as an arrow: 8−5 = 3 gives
		// cyan ↑3, and 1−5 gives red ↓4.
		Assert.Equal("5   <color=cyan>↑3</color>", sta2.TextTarget.text);
		sta2.Set2(5, 1);
		Assert.Equal("5   <color=red>↓4</color>", sta2.TextTarget.text);
		sta2.Set2(0, 0);
		Assert.Equal("", sta2.TextTarget.text);

		var sta = Make<valueStaControl>("{0}{1} {2}{3}");
		// The format puts a sign before each value, and min2 lowered to -10 lets -3 through
		// unclamped.
		sta.min2 = -10;
		sta.Set2(7, -3);
		Assert.Equal("+7 -3", sta.TextTarget.text);

		var txt = Make<valueTextControl>("Name: {0}");
		txt.Set("Mia");
		Assert.Equal("Name: Mia", txt.TextTarget.text);

		var sp = new GameObject("sp").AddComponent<valueSpControl>();
		var gauge = new GameObject("g").AddComponent<Image>();
		Build.Set(sp, "m_ImageTarget2", gauge);
		Build.Set(sp, "m_SpMax", 10);
		sp.Set(7.9, 20);
		// 7.9 counts as 7, and 7 over m_SpMax 10 gives a fill of 0.7. The second argument, 20, is
		// not the divisor.
		Assert.Equal(0.7f, gauge.fillAmount, 3);
	}

	[Fact]
	public void SelectorsWrapAroundAndReportChanges()
	{
		var changes = new List<string>();
		var go = new GameObject("Skip");
		var side = go.AddComponent<SideSelector>();
		var marks = new[] { new GameObject("m0").AddComponent<Image>(), new GameObject("m1").AddComponent<Image>(), new GameObject("m2").AddComponent<Image>() };
		Build.Set(side, "_textSelect", new[] { "Off", "On", "Auto" });
		Build.Set(side, "_subSelect", marks);
		var label = go.AddComponent<Text>();
		Build.Set(side, "_ButtonText", label);
		((ButtonSelectorEvent)Build.Get(side, "_OnChanged")).AddListener((n, f) => changes.Add(n + "=" + f));
		// OnLeft from index 0 wraps to the last entry, 2. OnRight at 687 wraps from 2 back to 0.
		side.OnLeft();
		Assert.Equal((2, "Auto"), (side.GetSelect(), label.text));
		Assert.Equal(new Color(1, 1, 1, 0.8f), marks[2].color);
		// The selected mark is white at 0.8 alpha; the others are grey at the same alpha.
		Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 0.8f), marks[0].color);
		side.OnRight();
		Assert.Equal((0, "Off"), (side.GetSelect(), label.text));

		var tgo = new GameObject("Voice");
		var tog = tgo.AddComponent<ToggleSelector>();
		var t2 = new GameObject("t").AddComponent<Toggle>();
		tog.select = new bool[3];
		// Only the third entry has a Toggle. OnChanged_2(true) turns it on and reports the name
		// with its index, "Voice_2", with true as 1.
		Build.Set(tog, "_toggleButton", new[] { null, null, t2 });
		((ButtonSelectorEvent)Build.Get(tog, "_OnChanged")).AddListener((n, f) => changes.Add(n + "=" + f));
		tog.OnChanged_2(true);
		Assert.True(t2.isOn);

		var sgo = new GameObject("Speed");
		var sl = sgo.AddComponent<SliderSelector>();
		var slider = sgo.AddComponent<Slider>();
		Build.Set(sl, "_sliderButton", slider);
		((ButtonSelectorEvent)Build.Get(sl, "_OnChanged")).AddListener((n, f) => changes.Add(n + "=" + f));
		sl.OnChanged(0.25f);
		Assert.Equal(0.25f, slider.value);
		// The events arrive in call order, and the slider reports its float value as is.
		Assert.Equal(new[] { "Skip=2", "Skip=0", "Voice_2=1", "Speed=0.25" }, changes);
	}
}
