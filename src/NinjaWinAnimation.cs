/*
 * Plays the "ninja_win" animation on the assigned sprite animator.
 */
using UnityEngine;

public class NinjaWinAnimation : MonoBehaviour 
{
	public GRSpriteAnimator m_animator;
	
	public void PlayWinAnim()
	{
		m_animator.PlayAnim("ninja_win", true);
	}
	
	
}
