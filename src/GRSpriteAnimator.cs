using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays GRSpriteAnimation clips by name on the SpriteRenderer of its object, on scaled time.
/// </summary>
public class GRSpriteAnimator : MonoBehaviour
{
	public List<GRSpriteAnimation> animations = new List<GRSpriteAnimation>();

	private GRSpriteAnimation m_current;
	private float m_time;
	private int m_frame;
	private SpriteRenderer m_renderer;

	/// <summary>
	/// A null name stops the current clip and leaves its last sprite shown. Without restart a clip
	/// that is already playing keeps going.
	/// </summary>
	public void PlayAnim(string animName, bool restart = false)
	{
		if (animName == null)
		{
			if (m_current != null)
			{
				m_current.animPlaying = false;
			}
			m_current = null;
			return;
		}

		GRSpriteAnimation anim = GetAnim(animName);
		if (anim == null)
		{
			Debug.Log("GRSpriteAnimator: no animation " + animName + " on " + name);
			return;
		}

		if (anim == m_current && anim.animPlaying && !restart)
		{
			return;
		}

		if (m_current != null)
		{
			m_current.animPlaying = false;
		}
		m_current = anim;
		m_current.animPlaying = true;
		m_time = 0;
		SetFrame(0);
	}

	public GRSpriteAnimation GetAnim(string animName)
	{
		for (int i = 0; i < animations.Count; i++)
		{
			if (animations[i].name == animName)
			{
				return animations[i];
			}
		}
		return null;
	}

	public bool IsCurrentAnim(string animName)
	{
		return m_current != null && m_current.name == animName;
	}

	/// <summary>
	/// A clip whose name is already in the list is not added again.
	/// </summary>
	public void AddAnimation(GRSpriteAnimation anim)
	{
		if (GetAnim(anim.name) == null)
		{
			animations.Add(anim);
		}
	}

	void Update()
	{
		if (m_current == null || !m_current.animPlaying)
		{
			return;
		}

		m_time += Time.deltaTime;
		int frame = (int)(m_time * m_current.frameRate);
		int count = m_current.sprites.Length;
		if (frame >= count)
		{
			if (m_current.loop && count > 0)
			{
				frame %= count;
			}
			else
			{
				frame = Mathf.Max(count - 1, 0);
				m_current.animPlaying = false;
			}
		}

		if (frame != m_frame)
		{
			SetFrame(frame);
		}
	}

	private void SetFrame(int frame)
	{
		m_frame = frame;
		if (m_renderer == null)
		{
			m_renderer = GetComponent<SpriteRenderer>();
		}
		if (m_renderer != null && m_current.sprites.Length > 0)
		{
			m_renderer.sprite = m_current.sprites[frame];
		}
	}
}
