/*
 * Fills the mission-complete summary: a localized description chosen by mission type, gold from
 * PlayerMissionData, experience truncated to an int, and a chest count of 0 or 1. Both continue
 * buttons start hidden. The static ShowNextButton later reveals either the level-up button or the
 * plain next button on the first WinPanel to wake, depending on the leveledUp flag from the last
 * update.
 */
using UnityEngine;
using UnityEngine.UI;

public class WinPanel : UIPanel
{
	static WinPanel instance;

	public Text missionSummary;
	public Text coinSummary;
	public Text xpSummary;
	public Text chestText;
    public GameObject nextButton;
    public GameObject levelUpButton;

	void Awake ()
	{
		if (instance == null)
		{
			// Only the first WinPanel is kept, so ShowNextButton never reaches any later instance.
			instance = this;
		}
	}

    bool didLevelUp;

	public void UpdateWinPanel (MissionData missionData, bool leveledUp, ChestAwardType chestType)
	{
        nextButton.SetActive(false);
        levelUpButton.SetActive(false);
        didLevelUp = leveledUp;

		// A mission type not listed here leaves missionSummary showing its previous text.
		switch (missionData.missionType)
		{
			case MissionType.Assassination:
				missionSummary.text = string.Format (Language.Get ("INGAME_ASSASSINATION_DESC"), missionData.goal, missionData.goal);
				break;
			case MissionType.Espionage:
				missionSummary.text = string.Format (Language.Get ("INGAME_ESPIONAGE_DESC"), missionData.goal, missionData.goal);
				break;
			case MissionType.Infiltration:
				// Infiltration multiplies the goal by ten for display; for example, a goal of 3
				// shows as 30.
				missionSummary.text = string.Format (Language.Get ("INGAME_INFILTRATION_DESC"), missionData.goal*10, missionData.goal*10);
				break;
			case MissionType.Sabotage:
				missionSummary.text = string.Format (Language.Get ("INGAME_SABOTAGE_DESC"), missionData.goal, missionData.goal);
				break;
			case MissionType.Wandering:
				missionSummary.text = string.Format (Language.Get ("INGAME_WANDERING_DESC"), missionData.goal, missionData.goal);
				break;
		}

        coinSummary.text = PlayerMissionData.Gold.ToString();
        xpSummary.text = ((int)missionData.experience).ToString();

        // Any chest type other than CHEST_EMPTY counts as exactly one chest.
        if (chestType == ChestAwardType.CHEST_EMPTY)
        {
            chestText.text = "0";
        }
        else
        {
            chestText.text = "1";
        }
	}

    public static void ShowNextButton()
    {
        if (instance.didLevelUp)
        {
            instance.levelUpButton.SetActive(true);
        }
        else
        {
            instance.nextButton.SetActive(true);
        }
    }

    void Update()
    {
        // The Escape key calls GameManager.InGameToUpdate on any frame the panel is active,
        // whether or not the buttons are shown.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            GameManager.instance.InGameToUpdate();
        }
    }
}
