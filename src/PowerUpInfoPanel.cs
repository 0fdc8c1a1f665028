using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Help popup for an upgrade row.
/// </summary>
public class PowerUpInfoPanel : UIPanel
{
	public Text titleText;
	public Text messageText;

	public void SetInfoText(string title, string message)
	{
		titleText.text = title;
		messageText.text = message;
	}

	public override bool BackButtonPressed()
	{
		GameManager.instance.HidePowerUpInfo();
		return true;
	}
}
