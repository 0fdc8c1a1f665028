// Replacement for the outside library Prime31 TouchKitLite: the live touches of the frame, read from UnityEngine.Input.touches.
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	/// <summary>
	/// One finger on the screen; startPosition is where it went down, deltaPosition its move since the last frame.
	/// </summary>
	public class TKLTouch
	{
		public int fingerId;
		public TouchPhase phase;
		public Vector2 position;
		public Vector2 startPosition;
		public Vector2 deltaPosition;
	}

	public class TouchKitLite : MonoBehaviour
	{
		private static TouchKitLite m_instance;

		private List<TKLTouch> m_liveTouches = new List<TKLTouch>();
		private Dictionary<int, TKLTouch> m_byFinger = new Dictionary<int, TKLTouch>();
		private int m_frame = -1;

		public static TouchKitLite instance
		{
			get
			{
				if (m_instance == null)
				{
					m_instance = FindObjectOfType<TouchKitLite>();
					if (m_instance == null)
					{
						m_instance = new GameObject("TouchKitLite").AddComponent<TouchKitLite>();
					}
				}
				return m_instance;
			}
		}

		/// <summary>
		/// Screen pixels in one centimetre (from Screen.dpi; 160 dpi when the screen reports none).
		/// </summary>
		public float screenPixelsPerCm
		{
			get { return (Screen.dpi > 0f ? Screen.dpi : 160f) / 2.54f; }
		}

		/// <summary>
		/// The touches of this frame, refreshed from Input.touches on the first read of each frame.
		/// </summary>
		public List<TKLTouch> liveTouches
		{
			get
			{
				if (m_frame != Time.frameCount)
				{
					m_frame = Time.frameCount;
					Refresh();
				}
				return m_liveTouches;
			}
		}

		private void Refresh()
		{
			m_liveTouches.Clear();
			Touch[] touches = Input.touches;
			for (int i = 0; i < touches.Length; i++)
			{
				TKLTouch t;
				if (touches[i].phase == TouchPhase.Began || !m_byFinger.TryGetValue(touches[i].fingerId, out t))
				{
					t = new TKLTouch();
					t.fingerId = touches[i].fingerId;
					t.startPosition = touches[i].position;
					t.position = touches[i].position;
					m_byFinger[t.fingerId] = t;
				}
				t.phase = touches[i].phase;
				t.deltaPosition = touches[i].position - t.position;
				t.position = touches[i].position;
				m_liveTouches.Add(t);
				if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
				{
					m_byFinger.Remove(t.fingerId);
				}
			}
		}
	}
}
