/*
 * Fills the main menu. On Start and on every enable, SetButtons refreshes the shuriken icon, the
 * currency, the chests, each mission button from the player's active missions, and the experience
 * bar. OnEnable also makes the endless button available from experience level 1. When the mission
 * counter reaches 4 and the stored review marker differs, it writes the marker, resets the counter
 * and shows the gift-before-rating panel. Missions start through MainMenuToShowIntro with the
 * count of locked mission buttons; PlayMission first needs a free chest slot, and ForcePlayMission
 * skips that check.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainPanel : UIPanel {

	public MissionButton[] missionButtons;
	public LevelManager levelManager;
	public GameManager gameManager;
	public EndlessButton endlessButton;
	public Text experienceText;
	public Image experienceSlider;
	public Text experienceValueText;
	public ChestButton[] chestButtons;
	public InfoPanel infoPanel;
	public Image shurikenButtonIcon;
	
	/// <summary>
	/// Static copy of the rewarded-video state, refreshed in SetButtons.
	/// </summary>
	public static bool videoAdAvailable = false;

	public override bool BackButtonPressed()
	{
		//only content UI panels need to worry about back clicking
		if (GameManager.instance.TopUIPanel() == this){
			GameManager.instance.BackToIntroPanel();
		}
			
		return true;
	}

	private void Start()
	{
		SetButtons();
	}

	private void OnEnable()
	{
		int level = PlayerStats.GetExperienceLevel();
		endlessButton.SetAvailable(level >= 1, PlayerStats.EndlessHighScore);
		
		SetButtons();

	    //ask for review
        if ((PlayerPrefs.GetString("reviewAsk", string.Empty) != "1.0.3") && PlayerStats.MissionsThisVersion >= 4) {
            // The marker is written before the panel is shown, so the prompt does not come back
            // while the stored value matches.
            PlayerPrefs.SetString("reviewAsk", "1.0.3");
            PlayerStats.MissionsThisVersion = 0;

            GameManager.instance.ShowFreeGiftBeforeRatePanel();
        }
	}
	
	private void SetButtons()
	{
		MainPanel.videoAdAvailable = GRRewardedAds.videoAvailable;
		ShurikenData shurikenData = ShurikenManager.GetShuriken();
		shurikenButtonIcon.overrideSprite = shurikenData.shurikenAnimation.sprites[0];
		shurikenButtonIcon.SetNativeSize();
		
		infoPanel.SetInfo();

		SetChestButtons();

		for (int i = 0; i < missionButtons.Length; i++){
			ActiveMissionData activeMission = PlayerStats.GetActiveMissionData(i);
			// The active mission's index is mapped through GetMissionAtIndex to a position in
			// missionList.
			missionButtons[i].SetButton(activeMission, GameManager.instance.missionList.missions[GameManager.instance.missionList.GetMissionAtIndex(activeMission.MissionIndex)], i);
		}
				
		experienceText.text = string.Format(Language.Get("XP_LEVEL_LABEL"), PlayerStats.GetExperienceLevel());
		int min = PlayerStats.GetExperienceNextMin();
		int max = PlayerStats.GetExperienceNextMax();
		// Shows progress within the current level; for example, min 100, max 250 and 160 points
		// give 60 of 150 and a fill of 0.4. A range of zero gives an empty fill instead of a
		// division by zero.
		int normMin = PlayerStats.ExperiencePoints - min;
		int normMax = max - min;
		if (normMax > 0){
			experienceSlider.fillAmount = (float)normMin / normMax;
		}
		else {
			experienceSlider.fillAmount = 0;
		}
		experienceValueText.text = string.Format(Language.Get("EXPERIENCE_LEVEL"), normMin, normMax);
	}
	
	public void PlayMission(MissionButton missionButton)
	{
		if (ChestManager.ChestSlotAvailable()) {
			gameManager.MainMenuToShowIntro(missionButton.missionButtonIndex, missionButton.missionData, missionButton.activeMissionData.MissionIndex, MissionLockedCount());
		} else {
			gameManager.OpenNoChestMessagePanel(missionButton);
		}
	}

	public void ForcePlayMission(MissionButton missionButton)
	{
		gameManager.MainMenuToShowIntro(missionButton.missionButtonIndex, missionButton.missionData, missionButton.activeMissionData.MissionIndex, MissionLockedCount());
	}
	
	public void PlayEndlessMission()
	{
		// Endless uses button slot 0, the first endless mission and -1 as the mission index.
		gameManager.MainMenuToShowIntro(0, GameManager.instance.endlessList.missions[0], -1, MissionLockedCount());
	}
	
	private int MissionLockedCount()
	{
		int count = 0;
		
		for (int i = 0; i < missionButtons.Length; i++){
			if (missionButtons[i].isLocked){
				count += 1;
			}
		}
		
		return count;
	}
	
	private void SetChestButtons()
	{
		for (int i = 0; i < chestButtons.Length; i++) {
			chestButtons[i].SetButton();
		}
	}
}
