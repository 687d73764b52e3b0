// Stand-in for DOTween 1.1 (DG.Tweening) shortcuts: ShortcutExtensions (Transform move/rotate/scale, DOComplete/DOKill by target),
// ShortcutExtensions43 (SpriteRenderer.DOColor) and ShortcutExtensions46 (uGUI: DOFade, DOAnchorPos, DOAnchorPosX, DOText). The tween's target is the component passed.
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		public static int DOComplete(this Component target, bool withCallbacks = false) { return DOTween.Finish(t => t.target == (object)target, true); }
		public static int DOKill(this Component target, bool complete = false) { return DOTween.Finish(t => t.target == (object)target, complete); }

		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return DOTween.Add(target, () => target.localPosition, x => target.localPosition = x, endValue, duration, (a, b, p) => V3(a, b, p, snapping));
		}
		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return DOTween.Add(target, () => target.localScale, x => target.localScale = x, endValue, duration, (a, b, p) => V3(a, b, p, false));
		}

		// Each Euler angle takes the shorter way round.
		public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
		{
			return DOTween.Add(target, () => target.localEulerAngles, x => target.localEulerAngles = x, endValue, duration,
				(a, b, p) => new Vector3(Turn(a.x, b.x, p), Turn(a.y, b.y, p), Turn(a.z, b.z, p)));
		}
		static float Turn(float a, float b, float p) { float d = ((b - a) % 360f + 540f) % 360f - 180f; return a + d * p; }

		internal static float Lerp(float a, float b, float p, bool snapping) { float v = a + (b - a) * p; return snapping ? (float)Math.Round(v) : v; }
		static Vector3 V3(Vector3 a, Vector3 b, float p, bool s) { return new Vector3(Lerp(a.x, b.x, p, s), Lerp(a.y, b.y, p, s), Lerp(a.z, b.z, p, s)); }
	}

	// DOTween 1.1's Unity 4.3 sprite shortcuts.
	public static class ShortcutExtensions43
	{
		public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
		{
			return DOTween.Add(target, () => target.color, x => target.color = x, endValue, duration,
				(a, b, p) => new Color(a.r + (b.r - a.r) * p, a.g + (b.g - a.g) * p, a.b + (b.b - a.b) * p, a.a + (b.a - a.a) * p));
		}
	}

	public static class ShortcutExtensions46
	{
		public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
		{
			return DOTween.Add(target, () => target.alpha, x => target.alpha = x, endValue, duration, (a, b, p) => a + (b - a) * p);
		}
		// Image, RawImage and Text: fades the color's alpha.
		public static Tweener DOFade(this Graphic target, float endValue, float duration)
		{
			return DOTween.Add(target, () => target.color.a, x => { Color c = target.color; c.a = x; target.color = c; }, endValue, duration, (a, b, p) => a + (b - a) * p);
		}

		public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
		{
			return DOTween.Add(target, () => target.anchoredPosition, x => target.anchoredPosition = x, endValue, duration,
				(a, b, p) => new Vector2(ShortcutExtensions.Lerp(a.x, b.x, p, snapping), ShortcutExtensions.Lerp(a.y, b.y, p, snapping)));
		}
		public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false)
		{
			return DOTween.Add(target, () => target.anchoredPosition.x, x => { Vector2 v = target.anchoredPosition; v.x = x; target.anchoredPosition = v; },
				endValue, duration, (a, b, p) => ShortcutExtensions.Lerp(a, b, p, snapping));
		}

		// Types endValue out over the duration; with richTextEnabled, tags are copied whole and only visible characters count.
		// Scrambling of the not-yet-typed part is not done (the code passes ScrambleMode.None).
		public static Tweener DOText(this Text target, string endValue, float duration, bool richTextEnabled = true, ScrambleMode scrambleMode = ScrambleMode.None, string scrambleChars = null)
		{
			// Each frame's text is built from endValue alone, and the text the Text held before is
			// dropped at once. DOTween's own DOText writes the new characters over the old text,
			// so the part not yet reached stays visible.
			return DOTween.Add(target, () => target.text, x => target.text = x, endValue ?? "", duration, (a, b, p) => TypeOut(b, p, richTextEnabled));
		}

		static string TypeOut(string s, float p, bool rich)
		{
			int visible = 0;
			for (int i = 0; i < s.Length; i++) { int j = rich ? TagEnd(s, i) : -1; if (j < 0) visible++; else i = j; }
			int shown = (int)(visible * p + 0.001f);
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++) {
				int j = rich ? TagEnd(s, i) : -1;
				if (j >= 0) { sb.Append(s, i, j - i + 1); i = j; }
				else if (shown-- > 0) sb.Append(s[i]);
				else break;
			}
			return sb.ToString();
		}
		static int TagEnd(string s, int i) { return s[i] == '<' ? s.IndexOf('>', i) : -1; }
	}
}
