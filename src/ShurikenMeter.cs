/*
 * A charge pool split into equal stars. Fire spends one star, and the pool refills in real seconds
 * while not firing. The UI image fills in whole-star steps. ResetMeter must run first to size the
 * stars from the shuriken level.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShurikenMeter : MonoBehaviour
{
	bool m_isFiring = false;
	public Image slider;
	int m_maxFireCount = 3;

	float m_chargePerStar;
	float m_currentChargeTime = 5.0f;
	float m_fullChargeTime = 5.0f;
	int m_lastChargedStars = -1;
	
	public bool IsFiring()
	{
		return m_isFiring;
	}
	
	public void ResetMeter()
	{

		// Shots per full meter are 2 × (level + 1) + 3. Level 0 gives 5 shots of 1 second each
		// from the 5-second pool, and tutorial mode uses 7, giving 17 shots.
		int level = (PlayerStats.PlayerShurikenLevel+1);
		if (LevelManager.tutorialMode)
		{
			level = 7;
		}

		m_maxFireCount = level*2+3;
	
		m_isFiring = false;
		slider.fillAmount=1.0f;

		m_currentChargeTime = m_fullChargeTime;
		m_chargePerStar = m_fullChargeTime/m_maxFireCount;
	}
	
	public bool Fire()
	{
		if (m_currentChargeTime >= m_chargePerStar)
		{
			m_currentChargeTime-= m_chargePerStar;
			m_isFiring = true;
			return true;
		}
		
		return false;
	}
	
	public void StopFiring()
	{
		m_isFiring = false;
	}
	
	public void Update()
	{
		// Recharge waits until StopFiring is called.
		if (!m_isFiring)
		{
			if (m_currentChargeTime < m_fullChargeTime)
			{
				m_currentChargeTime+=Time.deltaTime;
				if (m_currentChargeTime >= m_fullChargeTime)
				{				
					m_currentChargeTime = m_fullChargeTime;
				}
			}
		}
		
		// The fill snaps to whole stars and is set only when the star count changes. With 5 stars,
		// 2.5 seconds of charge shows 2 stars, which is a fill of 0.4.
		int chargedStars = Mathf.FloorToInt(m_currentChargeTime/m_chargePerStar);
		if (m_lastChargedStars != chargedStars)
		{
			float newFill = (chargedStars*m_chargePerStar)/m_fullChargeTime;
			slider.fillAmount = newFill;
		}
		
		m_lastChargedStars = chargedStars;
		
	}
}
