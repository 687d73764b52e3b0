// Stand-in for DOTween 1.1 (DG.Tweening) core: Tween/Tweener, the DOTween manager (To, KillAll, CompleteAll),
// Ease, LoopType, ScrambleMode, TweenCallback and TweenSettingsExtensions. Active tweens advance on Engine.OnFrame by Time.deltaTime.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening.Core
{
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public enum Ease
	{
		Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
		InQuart, OutQuart, InOutQuart, InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo, InCirc, OutCirc, InOutCirc,
		InElastic, OutElastic, InOutElastic, InBack, OutBack, InOutBack, InBounce, OutBounce, InOutBounce,
		Flash, InFlash, OutFlash, InOutFlash
	}

	public enum ScrambleMode { None, All, Uppercase, Lowercase, Numerals, Custom }

	/// <summary>
	/// This stub has only Restart and Yoyo, while DOTween's LoopType also has Incremental.
	/// </summary>
	public enum LoopType { Restart, Yoyo }

	public abstract class Tween
	{
		internal object target;
		internal float delay, duration, elapsed;
		internal int loops = 1; // -1: forever; the delay comes once, before the first loop
		internal LoopType loopType;
		internal Ease ease = Ease.OutQuad; // DOTween's default ease
		internal TweenCallback onComplete;
		internal bool started;

		internal abstract void Startup();	// takes the start value when the delay is over
		internal abstract void Set(float p);	// p: 0..1 of the duration

		bool TargetGone { get { UnityEngine.Object o = target as UnityEngine.Object; return target is UnityEngine.Object && !o; } }

		internal void Advance(float dt)
		{
			if (TargetGone) { DOTween.tweens.Remove(this); return; }
			elapsed += dt;
			if (elapsed < delay) return;
			if (!started) { started = true; Startup(); }
			float p = duration > 0f ? (elapsed - delay) / duration : Math.Max(loops, 1);
			int cycle = 0;
			bool done = loops > 0 && p > loops - 0.0001f; // frame times summed in float fall a hair short
			if (done) { cycle = loops - 1; p = 1f; }
			else if (duration > 0f) { cycle = (int)p; p -= cycle; }
			Set(loopType == LoopType.Yoyo && cycle % 2 == 1 ? 1f - p : p);
			if (done) { DOTween.tweens.Remove(this); if (onComplete != null) onComplete(); }
		}

		// Jumps to the end value and fires OnComplete (the tween is already out of the list).
		internal void End()
		{
			if (!TargetGone) {
				if (!started) { started = true; Startup(); }
				Set(loopType == LoopType.Yoyo && loops % 2 == 0 ? 0f : 1f);
			}
			if (onComplete != null) onComplete();
		}

		internal static float Eval(Ease e, float t)
		{
			const double c1 = 1.70158, c2 = c1 * 1.525, c3 = c1 + 1, c4 = 2 * Math.PI / 3, c5 = 2 * Math.PI / 4.5;
			double x = t;
			switch (e) {
			case Ease.InSine: return (float)(1 - Math.Cos(x * Math.PI / 2));
			case Ease.OutSine: return (float)Math.Sin(x * Math.PI / 2);
			case Ease.InOutSine: return (float)(-(Math.Cos(Math.PI * x) - 1) / 2);
			case Ease.InQuad: return In(x, 2); case Ease.OutQuad: return Out(x, 2); case Ease.InOutQuad: return InOut(x, 2);
			case Ease.InCubic: return In(x, 3); case Ease.OutCubic: return Out(x, 3); case Ease.InOutCubic: return InOut(x, 3);
			case Ease.InQuart: return In(x, 4); case Ease.OutQuart: return Out(x, 4); case Ease.InOutQuart: return InOut(x, 4);
			case Ease.InQuint: return In(x, 5); case Ease.OutQuint: return Out(x, 5); case Ease.InOutQuint: return InOut(x, 5);
			case Ease.InExpo: return x <= 0 ? 0f : (float)Math.Pow(2, 10 * x - 10);
			case Ease.OutExpo: return x >= 1 ? 1f : (float)(1 - Math.Pow(2, -10 * x));
			case Ease.InOutExpo: return x <= 0 ? 0f : x >= 1 ? 1f : (float)(x < 0.5 ? Math.Pow(2, 20 * x - 10) / 2 : (2 - Math.Pow(2, -20 * x + 10)) / 2);
			case Ease.InCirc: return (float)(1 - Math.Sqrt(1 - x * x));
			case Ease.OutCirc: return (float)Math.Sqrt(1 - (x - 1) * (x - 1));
			case Ease.InOutCirc: return (float)(x < 0.5 ? (1 - Math.Sqrt(1 - 4 * x * x)) / 2 : (Math.Sqrt(1 - (2 - 2 * x) * (2 - 2 * x)) + 1) / 2);
			case Ease.InElastic: return x <= 0 ? 0f : x >= 1 ? 1f : (float)(-Math.Pow(2, 10 * x - 10) * Math.Sin((10 * x - 10.75) * c4));
			case Ease.OutElastic: return x <= 0 ? 0f : x >= 1 ? 1f : (float)(Math.Pow(2, -10 * x) * Math.Sin((10 * x - 0.75) * c4) + 1);
			case Ease.InOutElastic: return x <= 0 ? 0f : x >= 1 ? 1f : (float)(x < 0.5
				? -(Math.Pow(2, 20 * x - 10) * Math.Sin((20 * x - 11.125) * c5)) / 2
				: Math.Pow(2, -20 * x + 10) * Math.Sin((20 * x - 11.125) * c5) / 2 + 1);
			case Ease.InBack: return (float)(c3 * x * x * x - c1 * x * x);
			case Ease.OutBack: return (float)(1 + c3 * Math.Pow(x - 1, 3) + c1 * Math.Pow(x - 1, 2));
			case Ease.InOutBack: return (float)(x < 0.5
				? Math.Pow(2 * x, 2) * ((c2 + 1) * 2 * x - c2) / 2
				: (Math.Pow(2 * x - 2, 2) * ((c2 + 1) * (2 * x - 2) + c2) + 2) / 2);
			case Ease.InBounce: return 1f - Bounce(1 - x);
			case Ease.OutBounce: return Bounce(x);
			case Ease.InOutBounce: return x < 0.5 ? (1f - Bounce(1 - 2 * x)) / 2 : (1f + Bounce(2 * x - 1)) / 2;
			default: return t; // Linear; the Flash family is run as Linear here
			}
		}
		static float In(double x, int p) { return (float)Math.Pow(x, p); }
		static float Out(double x, int p) { return (float)(1 - Math.Pow(1 - x, p)); }
		static float InOut(double x, int p) { return (float)(x < 0.5 ? Math.Pow(2, p - 1) * Math.Pow(x, p) : 1 - Math.Pow(2 - 2 * x, p) / 2); }
		static float Bounce(double x)
		{
			const double n = 7.5625, d = 2.75;
			if (x < 1 / d) return (float)(n * x * x);
			if (x < 2 / d) { x -= 1.5 / d; return (float)(n * x * x + 0.75); }
			if (x < 2.5 / d) { x -= 2.25 / d; return (float)(n * x * x + 0.9375); }
			x -= 2.625 / d; return (float)(n * x * x + 0.984375);
		}
	}

	public abstract class Tweener : Tween { }

	// A tween driving one value through a getter/setter pair.
	sealed class TweenerCore<T> : Tweener
	{
		readonly DOGetter<T> getter;
		readonly DOSetter<T> setter;
		readonly T end;
		readonly Func<T, T, float, T> lerp;
		T start;

		internal TweenerCore(object target, DOGetter<T> getter, DOSetter<T> setter, T end, float duration, Func<T, T, float, T> lerp)
		{
			this.target = target; this.getter = getter; this.setter = setter; this.end = end; this.duration = duration; this.lerp = lerp;
		}
		internal override void Startup() { start = getter(); }
		internal override void Set(float p) { setter(p >= 1f ? end : lerp(start, end, Eval(ease, p))); }
	}

	public static class DOTween
	{
		internal static readonly List<Tween> tweens = new List<Tween>();
		static DOTween() { Engine.OnFrame += Step; Engine.OnReset += Clear; }

		internal static Tweener Add<T>(object target, DOGetter<T> getter, DOSetter<T> setter, T end, float duration, Func<T, T, float, T> lerp)
		{
			TweenerCore<T> t = new TweenerCore<T>(target, getter, setter, end, duration, lerp);
			tweens.Add(t);
			return t;
		}
		static void Clear() { tweens.Clear(); }
		static void Step()
		{
			foreach (Tween t in tweens.ToArray())
				if (tweens.Contains(t)) t.Advance(Time.deltaTime);
		}

		public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
		{
			return Add(null, getter, setter, endValue, duration, (a, b, p) => a + (b - a) * p);
		}

		public static int KillAll(bool complete = false) { return Finish(t => true, complete); }
		public static int CompleteAll(bool withCallbacks = false) { return Finish(t => true, true); }

		// Takes the matching tweens out of the list; with complete they jump to their end and fire OnComplete.
		internal static int Finish(Predicate<Tween> match, bool complete)
		{
			int n = 0;
			foreach (Tween t in tweens.ToArray()) {
				if (!match(t) || !tweens.Remove(t)) continue;
				n++;
				// An infinite tween (loops -1) is ended here too: it jumps to its end value and
				// fires OnComplete. DOTween's Complete has no effect on tweens with infinite
				// loops.
				if (complete) t.End();
			}
			return n;
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
		public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops == 0 ? 1 : loops; t.loopType = loopType; return t; }
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
	}
}
