using UnityEngine;

/// <summary>
/// Shown when every chest slot is full: the mission can still be played, without a chest.
/// </summary>
public class NoChestMessagePanel : UIPanel
{
	/// <summary>
	/// Set by GameManager.OpenNoChestMessagePanel to the mission button that was pressed.
	/// </summary>
	public MissionButton missionButton;

	public void AcceptNoChest()
	{
		GameManager.instance.mainPanel.ForcePlayMission(missionButton);
	}

	public override bool BackButtonPressed()
	{
		GameManager.instance.CloseNoChestDeclineMessagePanel();
		return true;
	}
}
