using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Mission intro shown over the game panel before play starts.
/// </summary>
public class GameMissionIntroPanel : UIPanel
{
	public Text descText;

	public void SetText(string text)
	{
		descText.text = text;
	}

	public override bool BackButtonPressed()
	{
		GameManager.instance.gamePanel.StartPlayingButton();
		return true;
	}
}
