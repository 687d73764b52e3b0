// Stand-in for UnityEngine.Input and KeyCode: buttons, keys and mouse buttons that the host presses for the coming frames; the
// "Horizontal"/"Vertical" axes follow the arrow keys held, "Mouse ScrollWheel" the wheel notches (WheelForward, WheelBack).
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static readonly HashSet<string> held = new HashSet<string>(), nextDown = new HashSet<string>(), nextUp = new HashSet<string>(), nextTap = new HashSet<string>(),
			down = new HashSet<string>(), up = new HashSet<string>(), tap = new HashSet<string>();

		/// <summary>Host: a press of a virtual button ("Submit", "Cancel", "AvgLog"...) or a KeyCode name ("Space", "Mouse0"): down on the next frame, up on the one after.</summary>
		public static void Down(string name) { nextDown.Add(name); nextTap.Add(name); }
		/// <summary>Host: press and keep holding from the next frame.</summary>
		public static void Hold(string name) { if (held.Add(name)) nextDown.Add(name); }
		/// <summary>Host: let go of a held button (up on the next frame).</summary>
		public static void Release(string name) { if (held.Remove(name)) nextUp.Add(name); }

		internal static void BeginFrame()
		{
			Move(nextDown, down); Move(nextUp, up); Move(nextTap, tap);
		}
		internal static void EndFrame()
		{
			foreach (var t in tap) if (!held.Contains(t)) nextUp.Add(t);
			down.Clear(); up.Clear(); tap.Clear();
		}
		static void Move(HashSet<string> from, HashSet<string> to) { to.Clear(); to.UnionWith(from); from.Clear(); }
		internal static void ResetInput()
		{
			foreach (var s in new[] { held, nextDown, nextUp, nextTap, down, up, tap }) s.Clear();
		}

		// The host moves no mouse (its clicks go to objects); "Touch" held is one finger on the screen, Began on its first frame.
		public static Vector3 mousePosition { get; }
		public static bool mousePresent => true;
		public static bool touchSupported => false;
		public static bool multiTouchEnabled { get; }
		public static int touchCount => GetButton("Touch") ? 1 : 0;
		public static Touch GetTouch(int index) => new Touch { phase = GetButtonDown("Touch") ? TouchPhase.Began : TouchPhase.Stationary };

		public static bool GetButton(string name) => held.Contains(name) || tap.Contains(name);
		public static bool GetButtonDown(string name) => down.Contains(name);
		public static bool GetKeyDown(KeyCode key) => down.Contains(key.ToString());
		public static bool GetKeyUp(KeyCode key) => up.Contains(key.ToString());
		public static bool GetMouseButton(int button) => GetButton("Mouse" + button);
		public static bool GetMouseButtonDown(int button) => GetButtonDown("Mouse" + button);
		public static float GetAxisRaw(string name)
		{
			switch (name)
			{
				case "Horizontal": return Pair("Right", "RightArrow") - Pair("Left", "LeftArrow");
				case "Vertical": return Pair("Up", "UpArrow") - Pair("Down", "DownArrow");
				case "Mouse ScrollWheel": return (GetButton("WheelForward") ? 0.1f : 0f) - (GetButton("WheelBack") ? 0.1f : 0f);
			}
			return 0f;
		}
		static float Pair(string a, string b) => GetButton(a) || GetButton(b) ? 1f : 0f;
	}

	public struct Touch { public TouchPhase phase; }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode
	{
		Return, Space, KeypadEnter, F5, F6, F7, F8, F11, F12,
	}
}
