using System;
using UnityEngine;

/// <summary>
/// Flash played over a newly bought level pip; the row fills the pip when it has finished.
/// </summary>
public class UpgradeAnimation : MonoBehaviour
{
	public UISpriteAnimation spriteAnimation;

	private Action m_finished;

	private void OnEnable()
	{
		spriteAnimation.OnAnimationFinished += AnimationFinished;
	}

	private void OnDisable()
	{
		spriteAnimation.OnAnimationFinished -= AnimationFinished;
	}

	public void PlayAnimation(Action finished)
	{
		// A new purchase before the last flash ended completes the earlier pip first.
		Action earlier = m_finished;
		m_finished = finished;
		if (earlier != null)
		{
			earlier();
		}

		spriteAnimation.Play();
	}

	private void AnimationFinished()
	{
		Action finished = m_finished;
		m_finished = null;
		gameObject.SetActive(false);
		if (finished != null)
		{
			finished();
		}
	}
}
