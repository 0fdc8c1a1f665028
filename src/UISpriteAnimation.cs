using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays a sprite sequence once on a UI Image, on unscaled time so it runs while the game is
/// stopped, then reports OnAnimationFinished.
/// </summary>
public class UISpriteAnimation : MonoBehaviour
{
	public Image image;
	public Sprite[] sprites;
	public float framesPerSecond = 15f;

	public event Action OnAnimationFinished;

	private bool m_playing;
	private float m_time;
	private int m_frame;

	public void Play()
	{
		m_playing = true;
		m_time = 0;
		m_frame = -1;
		ShowFrame(0);
	}

	private void Update()
	{
		if (!m_playing)
		{
			return;
		}

		m_time += Time.unscaledDeltaTime;
		ShowFrame((int)(m_time * framesPerSecond));
	}

	private void ShowFrame(int frame)
	{
		if (frame >= sprites.Length)
		{
			m_playing = false;
			if (OnAnimationFinished != null)
			{
				OnAnimationFinished();
			}
			return;
		}

		if (frame != m_frame)
		{
			m_frame = frame;
			image.overrideSprite = sprites[frame];
		}
	}
}
