using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts down after a continue, on unscaled time because the game is stopped, then resumes play.
/// It lives on the game panel, which decides what back does.
/// </summary>
public class ContinueCountdownPanel : UIPanel
{
	public Text countdownText;
	public float countdownSeconds = 3f;

	private float m_timeLeft;
	private bool m_counting;
	private int m_shownNumber = -1;

	public void StartCountdown()
	{
		m_timeLeft = countdownSeconds;
		m_counting = true;
		ShowNumber();
	}

	private void Update()
	{
		if (!m_counting)
		{
			return;
		}

		// A pause opened over the countdown holds it, and a resume from the pause panel has
		// already restarted play, so the countdown just goes away.
		if (GameManager.instance.TopUIPanel() != GameManager.instance.gamePanel)
		{
			return;
		}
		if (Time.timeScale != 0)
		{
			Finish();
			return;
		}

		m_timeLeft -= Time.unscaledDeltaTime;
		if (m_timeLeft <= 0)
		{
			Finish();
			Time.timeScale = 1;
		}
		else
		{
			ShowNumber();
		}
	}

	private void ShowNumber()
	{
		int number = Mathf.CeilToInt(m_timeLeft);
		if (number != m_shownNumber)
		{
			m_shownNumber = number;
			countdownText.text = number.ToString();
		}
	}

	private void Finish()
	{
		m_counting = false;
		m_shownNumber = -1;
		gameObject.SetActive(false);
	}
}
