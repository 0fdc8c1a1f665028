using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Offers to open a locked chest at once for gems.
/// </summary>
public class AskGemsToOpenChestPanel : UIPanel
{
	public Text messageText;

	/// <summary>
	/// Set by GameManager.OpenAskGemsToOpenChestPanel before UpdateMessage.
	/// </summary>
	public int chestIndex;

	public void UpdateMessage()
	{
		messageText.text = string.Format(Language.Get("ASK_GEMS_TO_OPEN_CHEST"), GameManager.GetChestOpenCost(chestIndex));
	}

	public override bool BackButtonPressed()
	{
		GameManager.instance.CloseAskGemsToOpenChestPanel();
		return true;
	}
}
