// Stand-in for uTools' uTweener/uTweenPosition: a component that moves its transform's localPosition from -> to
// over a duration after a delay, advanced in Update by Time.deltaTime; it disables itself when done.
using UnityEngine;

namespace uTools
{
	public class uTweener : MonoBehaviour
	{
		public float delay;
		public float duration = 1f;
		float elapsed;

		protected virtual void OnUpdate(float factor) { }

		protected void ResetToBeginning() { elapsed = 0f; }

		protected void Update()
		{
			elapsed += Time.deltaTime;
			if (elapsed < delay) return;
			float f = duration > 0f ? System.Math.Min(1f, (elapsed - delay) / duration) : 1f;
			OnUpdate(f);
			if (f >= 1f) enabled = false;
		}
	}

	public class uTweenPosition : uTweener
	{
		public Vector3 from;
		public Vector3 to;

		protected override void OnUpdate(float f)
		{
			transform.localPosition = new Vector3(from.x + (to.x - from.x) * f, from.y + (to.y - from.y) * f, from.z + (to.z - from.z) * f);
		}

		public static uTweenPosition Begin(GameObject go, Vector3 from, Vector3 to, float duration = 1f, float delay = 0f)
		{
			uTweenPosition comp = go.GetComponent<uTweenPosition>();
			if (comp == null) comp = go.AddComponent<uTweenPosition>();
			comp.from = from;
			comp.to = to;
			comp.duration = duration;
			comp.delay = delay;
			comp.ResetToBeginning();
			comp.enabled = true;
			return comp;
		}
	}
}
