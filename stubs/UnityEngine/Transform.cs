// Stand-in for UnityEngine.Transform and RectTransform: parent/children, local and world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentField;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 _localPosition, _localScale = Vector3.one;
		Quaternion _localRotation = Quaternion.identity;

		public Vector3 localPosition { get => _localPosition; set => _localPosition = value; }
		public Vector3 localScale { get => _localScale; set => _localScale = value; }
		public Vector3 localEulerAngles { get => _localRotation.eulerAngles; set => _localRotation = Quaternion.Euler(value); }
		public Vector3 position
		{
			get => parentField != null ? parentField.TransformPoint(_localPosition) : _localPosition;
			set => _localPosition = parentField != null ? parentField.InverseTransformPoint(value) : value;
		}
		public Quaternion rotation
		{
			get => parentField != null ? parentField.rotation * _localRotation : _localRotation;
			set => _localRotation = parentField != null ? Quaternion.Inverse(parentField.rotation) * value : value;
		}
		internal Vector3 lossyScale => parentField != null ? Vector3.Scale(parentField.lossyScale, _localScale) : _localScale;

		public Vector3 TransformPoint(Vector3 p)
		{
			var v = _localRotation * Vector3.Scale(_localScale, p) + _localPosition;
			return parentField != null ? parentField.TransformPoint(v) : v;
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			var v = Quaternion.Inverse(_localRotation) * ((parentField != null ? parentField.InverseTransformPoint(p) : p) - _localPosition);
			return new Vector3(Div(v.x, _localScale.x), Div(v.y, _localScale.y), Div(v.z, _localScale.z));
		}
		static float Div(float a, float b) => b == 0 ? 0 : a / b;

		public void Rotate(float x, float y, float z) => _localRotation = _localRotation * Quaternion.Euler(x, y, z);
		public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);
		public void LookAt(Vector3 worldPosition, Vector3 worldUp) { var d = worldPosition - position; if (d.sqrMagnitude > 0) rotation = Quaternion.LookRotation(d, worldUp); }

		public Transform parent { get => parentField; set => SetParent(value, true); }
		internal Transform root { get { var t = this; while (t.parentField != null) t = t.parentField; return t; } }
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
		internal bool IsChildOf(Transform p) { for (var t = this; t != null; t = t.parentField) if (t == p) return true; return false; }

		public void SetParent(Transform p) => SetParent(p, true);
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == parentField) return;
			if (p != null && p.IsChildOf(this)) { Debug.LogError("SetParent: a transform cannot become its own descendant"); return; }
			bool was = go.activeInHierarchy;
			Vector3 wp = position, ws = lossyScale; Quaternion wr = rotation;
			var oldRoot = root.go;
			if (parentField != null) parentField.children.Remove(this);
			parentField = p;
			if (p != null) p.children.Add(this);
			else go.sceneHandle = oldRoot.sceneHandle;
			if (worldPositionStays)
			{
				position = wp; rotation = wr;
				var ps = p != null ? p.lossyScale : Vector3.one;
				_localScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
			}
			bool now = go.activeInHierarchy;
			if (was && !now) Engine.Deactivate(go);
			else if (!was && now) Engine.Activate(go);
		}

		public Transform Find(string n)
		{
			var t = this;
			foreach (var part in n.Split('/'))
			{
				Transform hit = null;
				foreach (var c in t.children) if (c.go.name == part) { hit = c; break; }
				if (hit == null) return null;
				t = hit;
			}
			return t;
		}

		// swaps this (the object's first component) for another Transform type, as adding a RectTransform does
		internal Transform ReplaceWith(Transform n)
		{
			n.go = go; n._localPosition = _localPosition; n._localRotation = _localRotation; n._localScale = _localScale;
			n.parentField = parentField;
			if (parentField != null) parentField.children[parentField.children.IndexOf(this)] = n;
			foreach (var c in children) { c.parentField = n; n.children.Add(c); }
			children.Clear(); parentField = null;
			go.components[0] = n; go.tr = n; destroyed = true;
			return n;
		}
		internal virtual void CopyFrom(Transform o) { _localPosition = o._localPosition; _localRotation = o._localRotation; _localScale = o._localScale; }
	}

	public class RectTransform : Transform
	{
		public Vector2 pivot = new Vector2(.5f, .5f), sizeDelta = new Vector2(100, 100);

		Vector2 AnchorRef()
		{
			if (!(parentField is RectTransform p)) return Vector2.zero;
			var r = p.rect;
			return new Vector2(r.x + r.width * .5f, r.y + r.height * .5f);
		}
		/// <summary>
		/// Anchors are always at the middle of the parent's rect here. So anchoredPosition is the
		/// local position minus that centre, or the plain local position under a parent that is not
		/// a RectTransform. Unity measures from the anchors set on the object, and its rect follows
		/// stretched anchors rather than only sizeDelta.
		/// </summary>
		public Vector2 anchoredPosition
		{
			get => (Vector2)localPosition - AnchorRef();
			set { var r = AnchorRef(); localPosition = new Vector3(value.x + r.x, value.y + r.y, localPosition.z); }
		}
		public Rect rect => new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y);
		internal override void CopyFrom(Transform o)
		{
			base.CopyFrom(o);
			if (o is RectTransform r) { pivot = r.pivot; sizeDelta = r.sizeDelta; }
		}
	}
}
