using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One of the four chest slots on the main menu: empty, to start, time left, or ready to open.
/// </summary>
public class ChestButton : MonoBehaviour
{
	public int chestIndex;

	public Image chestImage;
	public Text statusText;

	private int m_shownSeconds = -1;

	private void OnEnable()
	{
		PlayerStats.OnChestChanged += SetButton;
		SetButton();
	}

	private void OnDisable()
	{
		PlayerStats.OnChestChanged -= SetButton;
	}

	private void Update()
	{
		// Only a running timer changes the slot from frame to frame.
		if (PlayerStats.GetChestData(chestIndex).TimerOn)
		{
			SetButton();
		}
	}

	public void SetButton()
	{
		ChestData data = PlayerStats.GetChestData(chestIndex);
		bool empty = data.ChestType == ChestAwardType.CHEST_EMPTY;
		chestImage.enabled = !empty;

		int secondsLeft = 0;
		if (data.TimerOn)
		{
			secondsLeft = Mathf.Max(0, Mathf.CeilToInt((float)data.ChestAvailableTime.Subtract(DateTime.Now).TotalSeconds));
		}
		// The time left is rewritten only when the shown second changes.
		if (!empty && data.TimerOn && secondsLeft > 0 && secondsLeft == m_shownSeconds)
		{
			return;
		}
		m_shownSeconds = -1;

		if (empty)
		{
			statusText.text = Language.Get("CHEST_SLOT_EMPTY");
		}
		else if (!data.TimerOn)
		{
			statusText.text = string.Format(Language.Get("CHEST_TAP_TO_UNLOCK"), data.WaitTimeInMinutes);
		}
		else if (secondsLeft > 0)
		{
			m_shownSeconds = secondsLeft;
			statusText.text = string.Format("{0}:{1:00}", secondsLeft / 60, secondsLeft % 60);
		}
		else
		{
			statusText.text = Language.Get("CHEST_READY");
		}
	}

	/// <summary>
	/// Starts the timer of a waiting chest, opens a ready one, or offers to open a running one for
	/// gems. An empty slot does nothing.
	/// </summary>
	public void ChestClicked()
	{
		ChestData data = PlayerStats.GetChestData(chestIndex);
		if (data.ChestType == ChestAwardType.CHEST_EMPTY)
		{
			return;
		}

		if (!data.TimerOn)
		{
			PlayerStats.StartChestTimer(chestIndex);
		}
		else if (DateTime.Now >= data.ChestAvailableTime)
		{
			GameManager.instance.OpenChestButton(chestIndex, 0);
		}
		else
		{
			GameManager.instance.OpenAskGemsToOpenChestPanel(chestIndex);
		}
	}
}
