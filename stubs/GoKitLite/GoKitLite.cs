// Replacement for the outside library GoKitLite: position, rect and Rigidbody2D tweens advanced each frame until done.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Target of a rect tween: the anchored position the RectTransform moves to.
/// </summary>
[Serializable]
public struct GoKitLiteRectSettings
{
	public Vector2 anchoredPosition;
}

/// <summary>
/// Easing functions on normalized time (0..1 in, 0..1 out).
/// </summary>
public static class GoKitLiteEasing
{
	public static class Linear
	{
		public static float EaseNone(float t) { return t; }
	}

	public static class Exponential
	{
		public static float EaseIn(float t) { return t <= 0f ? 0f : Mathf.Pow(2f, 10f * (t - 1f)); }
		public static float EaseOut(float t) { return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t); }
		public static float EaseInOut(float t) { return t < 0.5f ? EaseIn(t * 2f) * 0.5f : 0.5f + EaseOut(t * 2f - 1f) * 0.5f; }
	}
}

/// <summary>
/// An easing chosen in the inspector; function is the matching GoKitLiteEasing method.
/// </summary>
[Serializable]
public struct SerializedGoKitEasing
{
	public enum Ease { Linear, ExponentialIn, ExponentialOut, ExponentialInOut }

	public Ease ease;

	public Func<float, float> function
	{
		get
		{
			switch (ease)
			{
				case Ease.ExponentialIn: return GoKitLiteEasing.Exponential.EaseIn;
				case Ease.ExponentialOut: return GoKitLiteEasing.Exponential.EaseOut;
				case Ease.ExponentialInOut: return GoKitLiteEasing.Exponential.EaseInOut;
				default: return GoKitLiteEasing.Linear.EaseNone;
			}
		}
	}
}

public class GoKitLite : MonoBehaviour
{
	public enum LoopType { None, PingPong }

	/// <summary>
	/// A handle on a physics tween; the default value is an inactive handle.
	/// </summary>
	public struct PhysicsTweenReference
	{
		private Tween m_tween;

		internal PhysicsTweenReference(Tween tween)
		{
			m_tween = tween;
		}

		public bool active
		{
			get { return m_tween != null && m_tween.m_running; }
		}

		public void stop()
		{
			if (m_tween != null)
			{
				m_tween.m_running = false;
			}
		}
	}

	public class Tween
	{
		internal bool m_running = true;
		internal float m_duration;
		internal float m_delay;
		internal float m_elapsed;
		internal Func<float, float> m_ease;
		internal Action m_begin;
		internal Action<float> m_apply;
		internal LoopType m_loopType = LoopType.None;
		internal int m_loops = 1;
		private int m_loopsDone;
		private bool m_begun;
		private bool m_returning;

		/// <summary>
		/// PingPong goes to the target and back `loops` times (forever when below 0); None goes once.
		/// </summary>
		public Tween setLoopType(LoopType loopType, int loops)
		{
			m_loopType = loopType;
			m_loops = loops;
			return this;
		}

		public PhysicsTweenReference getReference()
		{
			return new PhysicsTweenReference(this);
		}

		internal void Step(float dt)
		{
			if (m_delay > 0f)
			{
				m_delay -= dt;
				if (m_delay > 0f)
				{
					return;
				}
				dt = -m_delay;
			}
			if (!m_begun)
			{
				m_begun = true;
				m_begin();
			}
			m_elapsed += dt;
			float t = m_duration > 0f ? Mathf.Clamp01(m_elapsed / m_duration) : 1f;
			m_apply(m_ease(m_returning ? 1f - t : t));
			if (t < 1f)
			{
				return;
			}
			m_elapsed = 0f;
			if (m_loopType != LoopType.PingPong)
			{
				m_running = false;
			}
			else if (!m_returning)
			{
				m_returning = true;
			}
			else
			{
				m_returning = false;
				m_loopsDone++;
				if (m_loops >= 0 && m_loopsDone >= Mathf.Max(1, m_loops))
				{
					m_running = false;
				}
			}
		}
	}

	public static GoKitLite instance;

	private List<Tween> m_tweens = new List<Tween>();
	private List<Tween> m_physicsTweens = new List<Tween>();

	public static void init()
	{
		if (instance == null)
		{
			GameObject go = new GameObject("GoKitLite");
			DontDestroyOnLoad(go);
			instance = go.AddComponent<GoKitLite>();
		}
	}

	/// <summary>
	/// Moves a transform to a world position. Runs on unscaled time: callers play it while the game is paused.
	/// </summary>
	public Tween positionTo(Transform trans, float duration, Vector3 targetPosition)
	{
		Vector3 start = Vector3.zero;
		return Add(m_tweens, duration, 0f, GoKitLiteEasing.Linear.EaseNone,
			() => start = trans.position,
			t => trans.position = Vector3.LerpUnclamped(start, targetPosition, t));
	}

	/// <summary>
	/// Moves a RectTransform's anchored position to the settings' target, on unscaled time.
	/// </summary>
	public Tween rectTweenTo(RectTransform rectTransform, float duration, GoKitLiteRectSettings settings, float delay, Func<float, float> easeFunction)
	{
		Vector2 start = Vector2.zero;
		return Add(m_tweens, duration, delay, easeFunction,
			() => start = rectTransform.anchoredPosition,
			t => rectTransform.anchoredPosition = Vector2.LerpUnclamped(start, settings.anchoredPosition, t));
	}

	/// <summary>
	/// Moves a Rigidbody2D to a world position with MovePosition in FixedUpdate.
	/// </summary>
	public Tween physicsPositionTo(Rigidbody2D rigidbody, float duration, Vector3 targetPosition, float delay, Func<float, float> easeFunction)
	{
		Vector2 start = Vector2.zero;
		return Add(m_physicsTweens, duration, delay, easeFunction,
			() => start = rigidbody.position,
			t => rigidbody.MovePosition(Vector2.LerpUnclamped(start, targetPosition, t)));
	}

	private Tween Add(List<Tween> list, float duration, float delay, Func<float, float> ease, Action begin, Action<float> apply)
	{
		Tween tween = new Tween();
		tween.m_duration = duration;
		tween.m_delay = delay;
		tween.m_ease = ease ?? GoKitLiteEasing.Linear.EaseNone;
		tween.m_begin = begin;
		tween.m_apply = apply;
		list.Add(tween);
		return tween;
	}

	private void Update()
	{
		Advance(m_tweens, Time.unscaledDeltaTime);
	}

	private void FixedUpdate()
	{
		Advance(m_physicsTweens, Time.fixedDeltaTime);
	}

	private static void Advance(List<Tween> list, float dt)
	{
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i].m_running)
			{
				list[i].Step(dt);
			}
		}
		list.RemoveAll(t => !t.m_running);
	}
}
