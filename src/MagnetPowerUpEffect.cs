/*
 * Shows the magnet power-up animation on demand: the renderer starts hidden, PlayEffect shows it
 * and plays the animation, and StopEffect clears the animation and hides it.
 */
using UnityEngine;

public class MagnetPowerUpEffect : MonoBehaviour
{
    public GRSpriteAnimator m_spriteAnimator;
    public SpriteRenderer m_spriteRenderer;
    // Use this for initialization
    void Start()
    {
		m_spriteRenderer.enabled = false;
    }

    public void PlayEffect()
    {
		m_spriteRenderer.enabled = true;
        m_spriteAnimator.PlayAnim("ninja_magnet_powerup");
	}

	public void StopEffect()
	{
        m_spriteAnimator.PlayAnim(null);
		m_spriteRenderer.enabled = false;
	}
}
