// Stand-in for UnityEngine.Input and KeyCode: buttons, keys, mouse and axes that the host presses for the coming frames.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static readonly HashSet<string> held = new HashSet<string>(), nextDown = new HashSet<string>(), nextUp = new HashSet<string>(), nextTap = new HashSet<string>(),
			down = new HashSet<string>(), up = new HashSet<string>(), tap = new HashSet<string>();
		static readonly Dictionary<string, float> nextAxis = new Dictionary<string, float>(), axis = new Dictionary<string, float>();

		/// <summary>Host: a press of a virtual button ("Submit", "Cancel", "AvgLog"...) or a KeyCode name ("Space", "Mouse0"): down on the next frame, up on the one after.</summary>
		public static void Down(string name) { nextDown.Add(name); nextTap.Add(name); }
		/// <summary>Host: press and keep holding from the next frame.</summary>
		public static void Hold(string name) { if (held.Add(name)) nextDown.Add(name); }
		/// <summary>Host: let go of a held button (up on the next frame).</summary>
		public static void Release(string name) { if (held.Remove(name)) nextUp.Add(name); }
		public static void SetMousePosition(Vector3 position) => mousePosition = position;
		/// <summary>Host: an axis value (e.g. "Mouse ScrollWheel") for the next frame only.</summary>
		public static void SetAxis(string name, float value) => nextAxis[name] = value;

		internal static void BeginFrame()
		{
			Move(nextDown, down); Move(nextUp, up); Move(nextTap, tap);
			axis.Clear(); foreach (var kv in nextAxis) axis[kv.Key] = kv.Value; nextAxis.Clear();
		}
		internal static void EndFrame()
		{
			foreach (var t in tap) if (!held.Contains(t)) nextUp.Add(t);
			down.Clear(); up.Clear(); tap.Clear(); axis.Clear();
		}
		static void Move(HashSet<string> from, HashSet<string> to) { to.Clear(); to.UnionWith(from); from.Clear(); }
		internal static void ResetInput()
		{
			foreach (var s in new[] { held, nextDown, nextUp, nextTap, down, up, tap }) s.Clear();
			nextAxis.Clear(); axis.Clear(); mousePosition = Vector3.zero; touchCount = 0;
		}

		public static Vector3 mousePosition { get; private set; }
		public static bool mousePresent => true;
		public static bool touchSupported => false;
		public static bool multiTouchEnabled { get; set; }
		public static int touchCount { get; set; }

		public static bool GetButton(string name) => held.Contains(name) || tap.Contains(name);
		public static bool GetButtonDown(string name) => down.Contains(name);
		public static bool GetKeyDown(KeyCode key) => down.Contains(key.ToString());
		public static bool GetKeyUp(KeyCode key) => up.Contains(key.ToString());
		public static bool GetMouseButton(int button) => GetButton("Mouse" + button);
		public static bool GetMouseButtonDown(int button) => GetButtonDown("Mouse" + button);
		public static float GetAxisRaw(string name)
		{
			if (axis.TryGetValue(name, out var v)) return v;
			switch (name)
			{
				case "Horizontal": return Pair("Right", "RightArrow") - Pair("Left", "LeftArrow");
				case "Vertical": return Pair("Up", "UpArrow") - Pair("Down", "DownArrow");
			}
			return 0f;
		}
		static float Pair(string a, string b) => GetButton(a) || GetButton(b) ? 1f : 0f;
	}

	public enum KeyCode
	{
		None, Return, Escape, Space, UpArrow, DownArrow, RightArrow, LeftArrow, KeypadEnter,
		F5, F6, F7, F8, F11, F12, Mouse0, Mouse1, Mouse2,
	}
}
