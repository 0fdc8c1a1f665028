// Stand-in for the engine (UnityEngine): Input (keys and touches fed by the host), Touch, KeyCode, TouchPhase and Screen.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Return = 13,
		Escape = 27,
		Space = 32,
	}

	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
		Canceled = 4,
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static HashSet<KeyCode> s_pendingKeys = new HashSet<KeyCode>();
		static HashSet<KeyCode> s_keys = new HashSet<KeyCode>();
		static Touch[] s_pendingTouches;
		static Touch[] s_touches = new Touch[0];

		/// <summary>Host: the key goes down during the next frame (GetKeyDown answers true then).</summary>
		public static void PressKey(KeyCode key)
		{
			s_pendingKeys.Add(key);
		}

		/// <summary>Host: the touches Input answers during the next frame.</summary>
		public static void SetTouches(params Touch[] touches)
		{
			s_pendingTouches = touches;
		}

		public static bool GetKeyDown(KeyCode key) { return s_keys.Contains(key); }
		public static Touch[] touches { get { return (Touch[])s_touches.Clone(); } }
		public static int touchCount { get { return s_touches.Length; } }
		public static Touch GetTouch(int index) { return s_touches[index]; }

		internal static void BeginFrame()
		{
			HashSet<KeyCode> keys = s_keys;
			s_keys = s_pendingKeys;
			s_pendingKeys = keys;
			s_pendingKeys.Clear();
			s_touches = s_pendingTouches ?? new Touch[0];
			s_pendingTouches = null;
		}

		internal static void EndFrame()
		{
			s_keys.Clear();
			s_touches = new Touch[0];
		}

		internal static void Reset()
		{
			s_pendingKeys.Clear();
			s_pendingTouches = null;
			EndFrame();
		}
	}

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }

		/// <summary>Unknown here, so 0 (as the engine answers when the device does not say).</summary>
		public static float dpi { get { return 0f; } }
	}
}
