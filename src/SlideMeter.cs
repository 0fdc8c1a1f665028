/*
 * Slide energy measured in seconds. It drains five times faster than real time while sliding and
 * refills at real time otherwise, and it is shown as a fill fraction on the UI image. ResetMeter
 * sets the full charge from the slide level. A slide can start only with at least 1 second stored
 * and may go on while any charge remains.
 */
using UnityEngine;
using UnityEngine.UI;

public class SlideMeter : MonoBehaviour
{
	bool m_isSliding = false;
	public Image slider;

	float m_currentChargeTime = 5.0f;
	float m_fullChargeTime = 5.0f;
	float m_minSlideTime = 1.0f;

	public bool IsSliding()
	{
		return m_isSliding;
	}
	
	public void ResetMeter()
	{
		
		int level = PlayerStats.PlayerSlideLevel;
		if (LevelManager.tutorialMode)
		{
			level = 10;
		}
		// Full charge is level + 1 seconds, so level 2 gives 3 seconds, which last 0.6 seconds of
		// sliding. Tutorial mode uses 11 seconds.
		m_fullChargeTime = level+1;
		
		m_isSliding = false;
		slider.fillAmount=1.0f;

		m_currentChargeTime = m_fullChargeTime;
	}
	
	public bool StartSlide()
	{
		// From empty, StartSlide fails until a second has recharged, while CanSlide turns true
		// almost at once.
		if (m_currentChargeTime >= m_minSlideTime)
		{
			m_isSliding = true;
			return true;
		}
		
		return false;
	}

	public bool CanSlide()
	{
		if (m_currentChargeTime > float.Epsilon)
		{
			return true;
		}

		return false;
	}
	
	public void StopSlide()
	{
		m_isSliding = false;
	}

	public void Update()
	{
		if (!m_isSliding)
		{
			if (m_currentChargeTime < m_fullChargeTime)
			{
				m_currentChargeTime+=Time.deltaTime;
				if (m_currentChargeTime > m_fullChargeTime)
				{				
					m_currentChargeTime = m_fullChargeTime;
				}
			}
		}
		else
		{
			if (m_currentChargeTime > 0.0f)
			{
				// The drain stops at zero. Nothing here ends the slide, so the caller checks
				// CanSlide and calls StopSlide.
				m_currentChargeTime-=(Time.deltaTime*5.0f);
				if (m_currentChargeTime < 0.0f)
				{
					m_currentChargeTime = 0.0f;
				}
			}
		}
		
		if(m_currentChargeTime <= m_fullChargeTime)
		{
			float newFill = m_currentChargeTime/m_fullChargeTime;
			slider.fillAmount = newFill;
		}
	}
	
}
