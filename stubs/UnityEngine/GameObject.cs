// Stand-in for UnityEngine.GameObject: a node of the hierarchy with a name, tag, active state and components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// AddComponent does not honour DisallowMultipleComponent, so a second component of a type
	/// marked with it is added here, whereas Unity refuses it.
	/// </summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfField = true;
		internal int sceneHandle;
		internal Transform tr;

		public GameObject(string name) : this(name, null) { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			tr = new Transform { go = this };
			this.components.Add(tr);
			Engine.Register(this);
			if (components != null) foreach (var t in components) AddComponent(t);
		}

		public Transform transform => tr;
		public GameObject gameObject => this;
		/// <summary>
		/// Any string is accepted as a tag here and CompareTag just compares strings; Unity rejects
		/// tags not defined in its tag list.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public bool CompareTag(string t) => tag == t;
		public bool activeSelf => activeSelfField;
		internal bool ActiveChain => activeSelfField && (tr.parentField == null || tr.parentField.go.ActiveChain);
		public bool activeInHierarchy => !destroyed && ActiveChain;

		public void SetActive(bool value)
		{
			if (activeSelfField == value) return;
			bool was = activeInHierarchy;
			activeSelfField = value;
			if (was && !activeInHierarchy) Engine.Deactivate(this);
			else if (!was && activeInHierarchy) Engine.Activate(this);
		}

		public T AddComponent<T>() => (T)(object)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (var rt in new[] { rc.m_Type0, rc.m_Type1 })
					if (rt != null && GetComponent(rt) == null) AddComponent(rt);
			if (typeof(Transform).IsAssignableFrom(type))
			{
				if (type.IsInstanceOfType(tr)) return tr;
				return tr.ReplaceWith((Transform)Activator.CreateInstance(type, true));
			}
			var c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			Serialization.ApplyDefaults(c);
			Engine.Added(c);
			return c;
		}

		public T GetComponent<T>() { foreach (var c in components) if (c is T t) return t; return default; }
		public Component GetComponent(Type type) { foreach (var c in components) if (type.IsInstanceOfType(c)) return c; return null; }
		public T[] GetComponents<T>() { var l = new List<T>(); foreach (var c in components) if (c is T t) l.Add(t); return l.ToArray(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { var l = new List<T>(); Collect(this, includeInactive, l); return l.ToArray(); }
		static void Collect<T>(GameObject g, bool inactive, List<T> l)
		{
			if (!inactive && !g.ActiveChain) return;
			foreach (var c in g.components) if (c is T t) l.Add(t);
			foreach (var ch in g.tr.children) Collect(ch.go, inactive, l);
		}
		public T GetComponentInParent<T>()
		{
			for (var t = tr; t != null; t = t.parentField)
				if (t.go.ActiveChain) foreach (var c in t.go.components) if (c is T x) return x;
			return default;
		}

		// path "A/B" matches the end of an object's ancestor chain, "/A/B" the whole chain from a root
		public static GameObject Find(string name)
		{
			bool rooted = name.StartsWith("/");
			var parts = name.Trim('/').Split('/');
			foreach (var g in Engine.Objects())
			{
				if (!g.activeInHierarchy) continue;
				var t = g.tr; int i = parts.Length - 1;
				while (i >= 0 && t != null && t.go.name == parts[i]) { t = t.parentField; i--; }
				if (i < 0 && (!rooted || t == null)) return g;
			}
			return null;
		}
	}
}
