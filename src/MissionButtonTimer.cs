using System;
using UnityEngine;

/// <summary>
/// Lock timer half of MissionButton: until the slot's available time the button is off and shows
/// the time left and the video unlock button; after it the available text and the mission type's
/// icon are shown.
/// </summary>
public partial class MissionButton
{
	/// <summary>
	/// Last availability given to the video button: -1 none yet, 0 no video, 1 video.
	/// </summary>
	private int m_videoShown = -1;

	private void SetAvailableTimer()
	{
		TimeSpan span = m_availableTime.Subtract(DateTime.Now);

		if (span.TotalSeconds > 0)
		{
			button.enabled = false;
			isLocked = true;
			SetIcon(m_missionData.missionType, false);

			m_lockedText.gameObject.SetActive(true);
			m_availableText.gameObject.SetActive(false);
			m_availableTimeText.gameObject.SetActive(true);
			m_videoUnlockButton.gameObject.SetActive(true);

			// Told only on a change, so the button's own animation is not restarted every frame.
			int video = GRRewardedAds.videoAvailable ? 1 : 0;
			if (video != m_videoShown)
			{
				m_videoShown = video;
				m_videoUnlockButton.SetAvailable(video == 1);
			}

			// The time left is rewritten only when it changes.
			int hours = (int)span.TotalHours;
			if (hours != lastSpanHours || span.Minutes != lastSpanMinutes || span.Seconds != lastSpanSeconds)
			{
				lastSpanHours = hours;
				lastSpanMinutes = span.Minutes;
				lastSpanSeconds = span.Seconds;
				m_availableTimeText.text = string.Format("{0}:{1:00}:{2:00}", hours, span.Minutes, span.Seconds);
			}
		}
		else
		{
			button.enabled = true;
			isLocked = false;
			SetIcon(m_missionData.missionType, true);

			m_lockedText.gameObject.SetActive(false);
			m_availableText.gameObject.SetActive(true);
			m_availableTimeText.gameObject.SetActive(false);
			m_videoUnlockButton.gameObject.SetActive(false);

			// A later lock shows its time and video state afresh.
			m_videoShown = -1;
			lastSpanHours = -1;
			lastSpanMinutes = -1;
			lastSpanSeconds = -1;
		}
	}
}
