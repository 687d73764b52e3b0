// Stand-in for Unity's serializer as far as the scripts see it: empty instances for null serialized fields
// (at AddComponent and scene load) and Object.Instantiate's copy of a hierarchy with references remapped to the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	static class Serialization
	{
		const BindingFlags Fields = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		internal static bool IsSerialized(FieldInfo f) =>
			!f.IsStatic && !f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute), false)
			&& (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && IsSerializableType(f.FieldType);

		internal static bool IsSerializableType(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && IsSerializableType(t.GetElementType());
			if (IsList(t)) return IsSerializableType(t.GetGenericArguments()[0]);
			if (t.IsInterface || t.IsAbstract || t.IsGenericTypeDefinition || typeof(Delegate).IsAssignableFrom(t)) return false;
			if (t.Assembly == typeof(object).Assembly || (t.Namespace ?? "").StartsWith("System")) return false;
			return t.IsDefined(typeof(SerializableAttribute), false);
		}
		static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
		static bool IsDataClass(Type t) => !t.IsValueType && !t.IsArray && t != typeof(string) && !IsList(t) && !typeof(Object).IsAssignableFrom(t) && IsSerializableType(t);

		static object Empty(Type t)
		{
			if (t == typeof(string)) return "";
			if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
			if (IsList(t) || IsDataClass(t)) return Activator.CreateInstance(t, true);
			return null;
		}

		internal static void ApplyDefaults(object o, int depth = 0)
		{
			for (var t = o.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(Fields))
				{
					if (f.FieldType.IsValueType || !IsSerialized(f)) continue;
					var v = f.GetValue(o);
					if (v == null && (v = Empty(f.FieldType)) != null) f.SetValue(o, v);
					// Nested data classes are filled in only down to depth 7 here, while Unity's
					// serializer goes down to a depth of 10.
					if (v != null && depth < 7 && IsDataClass(v.GetType())) ApplyDefaults(v, depth + 1);
				}
		}

		// copies field values from s to d: serialized fields, and for fields the stand-ins declare, all but delegates
		internal static void CopyFields(object s, object d, Dictionary<Object, Object> map, int depth)
		{
			for (var t = s.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				bool stub = t.Assembly == typeof(Object).Assembly && s is Component;
				foreach (var f in t.GetFields(Fields))
				{
					if (stub ? f.IsStatic || f.IsLiteral || typeof(Delegate).IsAssignableFrom(f.FieldType) : !IsSerialized(f)) continue;
					f.SetValue(d, CopyValue(f.GetValue(s), map, depth));
				}
			}
		}
		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null || v is string || v is Delegate) return v;
			if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
			if (v is Events.UnityEventBase ev) return ev.CloneForInstantiate();
			var t = v.GetType();
			if (t.IsValueType) return v;
			if (t.IsArray && t.GetArrayRank() == 1)
			{
				var a = (Array)v; var n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map, depth), i);
				return n;
			}
			if (IsList(t)) { var l = (IList)Activator.CreateInstance(t); foreach (var x in (IList)v) l.Add(CopyValue(x, map, depth)); return l; }
			if (IsDataClass(t) && depth < 7) { var n = Activator.CreateInstance(t, true); CopyFields(v, n, map, depth + 1); return n; }
			return v;
		}
	}

	static class Cloner
	{
		internal static Object Clone(Object original, (Vector3 pos, Quaternion rot)? pose)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			var src = original as GameObject ?? (original as Component)?.go;
			if ((object)src == null)
			{
				// Any Object that is neither a GameObject nor a Component is copied with
				// MemberwiseClone, so arrays, lists and other reference fields stay shared with
				// the original, whereas Unity's Instantiate copies the serialized data into the
				// new object.
				var copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			GameObject root = null;
			Engine.Load(() =>
			{
				root = Make(src, map);
				root.name = src.name + "(Clone)";
				foreach (var kv in map) if (kv.Key is Component c && !(c is Transform)) CopyFields(c, (Component)kv.Value, map);
				root.tr.position = pose.HasValue ? pose.Value.pos : src.tr.position;
				root.tr.rotation = pose.HasValue ? pose.Value.rot : src.tr.rotation;
			});
			return map[original];
		}
		static void CopyFields(Component s, Component d, Dictionary<Object, Object> map)
		{
			Serialization.CopyFields(s, d, map, 0);
			Serialization.ApplyDefaults(d);
		}
		static GameObject Make(GameObject s, Dictionary<Object, Object> map)
		{
			var g = new GameObject(s.name) { tag = s.tag };
			g.activeSelfField = s.activeSelfField;
			if (s.tr.GetType() != typeof(Transform)) g.tr.ReplaceWith((Transform)Activator.CreateInstance(s.tr.GetType(), true));
			g.tr.CopyFrom(s.tr);
			map[s] = g; map[s.tr] = g.tr;
			foreach (var c in s.components)
			{
				if (c is Transform) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = g;
				g.components.Add(n);
				if (n is Behaviour nb) nb.enabled = ((Behaviour)c).enabled;
				map[c] = n;
				Engine.Added(n);
			}
			foreach (var ch in s.tr.children)
			{
				var cg = Make(ch.go, map);
				cg.tr.parentField = g.tr;
				g.tr.children.Add(cg.tr);
			}
			return g;
		}
	}
}
