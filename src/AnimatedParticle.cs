using System.Collections;
using UnityEngine;

/// <summary>
/// Pooled one-shot sprite effect: plays its clip once where it was spawned, then returns to the
/// pool. The clip must not loop.
/// </summary>
public class AnimatedParticle : MonoBehaviour
{
	public string animName = "particle";

	private GRSpriteAnimator m_animator;

	void Awake()
	{
		m_animator = GetComponent<GRSpriteAnimator>();
	}

	public void PlayEffect()
	{
		m_animator.PlayAnim(animName, true);
		StartCoroutine(DespawnWhenDone());
	}

	/// <summary>
	/// Returns to the pool once the clip has ended, or at once if the animator lacks it.
	/// </summary>
	private IEnumerator DespawnWhenDone()
	{
		while (m_animator.IsCurrentAnim(animName) && m_animator.GetAnim(animName).IsPlaying())
		{
			yield return null;
		}

		TrashMan.despawn(gameObject);
	}
}
