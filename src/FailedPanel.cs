using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lost mission screen: the progress reached and the gold collected. A single static instance lets
/// ShowNextButton be called without a reference, as WinPanel does.
/// </summary>
public class FailedPanel : UIPanel
{
	static FailedPanel instance;

	public Text missionSummary;
	public Text coinSummary;
	public GameObject nextButton;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	public void UpdateFailPanel(MissionData missionData)
	{
		// The next button stays hidden until the lose overlay has finished.
		nextButton.SetActive(false);

		switch (missionData.missionType)
		{
			case MissionType.Assassination:
				missionSummary.text = string.Format(Language.Get("INGAME_ASSASSINATION_DESC"), LevelManager.SoldiersKilled, missionData.goal);
				break;
			case MissionType.Espionage:
				missionSummary.text = string.Format(Language.Get("INGAME_ESPIONAGE_DESC"), LevelManager.Scrolls, missionData.goal);
				break;
			case MissionType.Infiltration:
				// Infiltration progress and goal are shown times ten, as on the game panel.
				missionSummary.text = string.Format(Language.Get("INGAME_INFILTRATION_DESC"), LevelManager.GetInfiltrationDistance(missionData.goal * 10f), missionData.goal * 10);
				break;
			case MissionType.Sabotage:
				missionSummary.text = string.Format(Language.Get("INGAME_SABOTAGE_DESC"), LevelManager.CrushedBridges, missionData.goal);
				break;
			case MissionType.Wandering:
				missionSummary.text = string.Format(Language.Get("INGAME_WANDERING_DESC"), LevelManager.Shrines, missionData.goal);
				break;
		}

		coinSummary.text = PlayerMissionData.Gold.ToString();
	}

	public static void ShowNextButton()
	{
		instance.nextButton.SetActive(true);
	}

	public void NextButton()
	{
		GameManager.instance.InGameToUpdate();
	}

	/// <summary>
	/// The panel is not on the panel stack, so it reads the back key itself; back works once next
	/// is offered.
	/// </summary>
	public override bool BackButtonPressed()
	{
		if (nextButton.activeSelf)
		{
			NextButton();
		}
		return true;
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			BackButtonPressed();
		}
	}
}
