/*
 * Acts as the scene-wide controller for menus and game flow. Awake sets the static instance,
 * starts the storage, ad, social and purchase services, and builds object pools from a loaded
 * recycle list. Start then restores the swipe setting and shows the intro panel with time frozen.
 * Most screen changes go through PushUIPanel and PopUIPanel, which pair a panel's active state
 * with the UIPanelManager stack; HideAllPanels deactivates everything and clears that stack before
 * a new screen is pushed. Mission results flow from MainMenuToShowIntro, which stores the chosen
 * mission, into GameOverLost or GameOverWon, which award experience, chests and gems through
 * PlayerStats.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Prime31;

public class GameManager : MonoBehaviour 
{
	/// <summary>
	/// PlayerPrefs key holding the swipe mode: 0 is left side, 1 is right side, 2 is the whole
	/// screen; Start maps any other value, including a missing key, to left.
	/// </summary>
	public const string SWIPE_KEY = "SWIPETYPE";
	/// <summary>
	/// Only the presence of this key is checked; FirstGameControlSelected writes it, so the
	/// controls panel appears on the first mission only.
	/// </summary>
	public const string FIRST_GAME_KEY = "ISFIRSTGAME";

	// Need to store input used in game to pass along when restarting
	[HideInInspector]
	public NinjaInput ninjaInput;
	
	// Game GUI panels that contain all elements of GUI
	public GamePanel gamePanel; // Canvas: GamePanel
	public InGamePausePanel pausePanel; // Canvas: InGamePausePanel
	public MainPanel mainPanel; // Canvas: MainPanel
	public FailedPanel failedPanel; // Canvas: FailedPanel
	public UpgradePanel upgradePanel; // Canvas: UpgradePanel
	public WinPanel winPanel; // Canvas: WinPanel
	public EndlessFinishPanel endlessPanel;  // Canvas: WinPanel
	public SettingsPanel settingsPanel;
	public IntroPanel introPanel;
	public OpenChestPanel openChestPanel;
	public NoChestMessagePanel noChestMessagePanel;
	public AskGemsToOpenChestPanel askGemsToOpenChestPanel;
	public InfoPanel infoPanel;
	public StorePanel storePanel;
	public LevelUpPanel levelUpPanel;
	
	// Start Game overlay
	[HideInInspector]
	public GameOverOverlay gameOverOverlay;
	
	// First game controls panel
	public SettingsPanel firstGameControlsPanel;
	public TutorialGamePanel tutorialGamePanel;
	
	// Ask To Quit Popup
	public AskToQuitPanel askToQuitPanel;
	public PowerUpInfoPanel powerUpInfoPanel;
	public AskToRatePanel freeGiftBeforeRatePanel;
	public AskToRatePanel askToRatePanel;
	public AskToRatePanel leaveFeedbackPanel;
	
	/// <summary>
	/// Set by MainMenuToShowIntro; GameOverLost and DoGameOverWon read its missionType, so a
	/// mission must be started through that method before either result is reported.
	/// </summary>
	private MissionData m_currentMissionData;
	/// <summary>
	/// Slot of the active mission button; DoGameOverWon passes it to IncrementMissionData to pick
	/// which active mission entry advances.
	/// </summary>
	public int missionButtonIndex;
	/// <summary>
	/// Static so the static reward helpers can read it; IncrementExperience looks up the mission's
	/// experience by it, and GiveMissionChest gives a tutorial chest while it is below 4.
	/// </summary>
	public static int missionIndex = 0;
	public static int lockedMissionCount;

	public MissionList missionList;
	public MissionList endlessList;
	
	/// <summary>
	/// Static entry point; MenuFromTutorial, the SetSwipe methods and HideTestTutorial dereference
	/// it, so they need Awake to have run first.
	/// </summary>
	public static GameManager instance;
	
	/// <summary>
	/// Chooses the branch in PlayButton: when true, the tutorial runs instead of the main menu.
	/// </summary>
	public bool playTutorial = false;
	
	#region - Awake and Start
	void Awake()
	{
		// Only the first GameManager becomes the instance, but the service and pool setup below
		// still runs for every instance that wakes.
		if(instance == null)
		{
			instance = this;
		}
		
		DataStorage.Initialize();
		ShurikenManager.Initialize();
		
		GRRewardedAds.Initialize();
		GRInterstitialAds.Initialize(4);
		
		SocialManager.Initialize();
		
		// In App Purchasing Catalog
		NinjAwesomeIAP.Initialize();
		
		// Setup ObjectPools using TrashMan
		RecycleList recycleList = Resources.Load<RecycleList>("Recycle/RecycleList");
		// Each entry with a prefab becomes a TrashMan bin that preallocates startCount instances
		// and adds allocateCount more when it runs dry; entries without a prefab are skipped.
		for( int i = 0; i < recycleList.recycleList.Count; i++)
		{
			RecycleData recycleData = recycleList.recycleList[i];
			if (recycleData.prefab != null)
			{
				TrashManRecycleBin tmpRecycleBin = new TrashManRecycleBin();
				tmpRecycleBin.prefab = recycleList.recycleList[i].prefab;
				tmpRecycleBin.instancesToPreallocate = recycleList.recycleList[i].startCount;
				tmpRecycleBin.instancesToAllocateIfEmpty = recycleList.recycleList[i].allocateCount;
				
				TrashMan.manageRecycleBin(tmpRecycleBin);
			}
		}
		
		// All three must hold; for example, a player with one gem, or with CurrentMission at 5,
		// skips the tutorial.
		if (!DataStorage.tutorialPlayed && PlayerStats.PlayerGems == 0 && PlayerStats.CurrentMission <= 4)
		{
			playTutorial = true;
		}
	}
	
	// Use this for initialization
	public void Start () 
	{
		// GetInt returns 0 for a missing key, so a sign-in is attempted only after a nonzero value
		// was stored.
		if(PlayerPrefs.GetInt("socialSignedIn") != 0)
		{
			SocialManager.SignIn();
		}
		
		// The SetSwipe methods below go through instance.ninjaInput, so that reference must be
		// assigned before Start runs; each of them also writes the chosen value back to
		// PlayerPrefs.
		int swipeKey = PlayerPrefs.GetInt(SWIPE_KEY);
		if(swipeKey == 1)
		{
			SetSwipeRightSide();
		}
		else if(swipeKey == 2)
		{
			SetSwipeOnly();
		}
		else
		{
			SetSwipeLeftSide();
		}
		
		// Hide all panels at start, turn off Canvas so not to draw elements GUI elements
		HideAllPanels();
		
		// Runs after HideAllPanels so the intro panel sits alone on the freshly cleared stack.
		ShowStartup();
	}
	
	public void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape is how Unity reports the Android back button; the panel manager decides which
			// panel handles it.
			UIPanelManager.Instance.BackButtonPressed();
		}
	}
	#endregion
	
	/// <summary>
	/// Deactivates every panel directly rather than popping them one by one, then clears the stack
	/// so it holds no entries for panels that are now hidden.
	/// </summary>
	private void HideAllPanels()
	{
		gameOverOverlay.gameObject.SetActive(false);
		gamePanel.SetActive(false);
		pausePanel.gameObject.SetActive(false);
		mainPanel.gameObject.SetActive(false);
		failedPanel.gameObject.SetActive(false);
		upgradePanel.gameObject.SetActive(false);		
		endlessPanel.gameObject.SetActive(false);
		winPanel.gameObject.SetActive(false);
		settingsPanel.gameObject.SetActive(false);
		introPanel.gameObject.SetActive(false);
		firstGameControlsPanel.gameObject.SetActive(false);
		tutorialGamePanel.gameObject.SetActive(false);
		openChestPanel.gameObject.SetActive(false);
		noChestMessagePanel.gameObject.SetActive(false);
		askGemsToOpenChestPanel.gameObject.SetActive(false);
		infoPanel.gameObject.SetActive(false);
		storePanel.gameObject.SetActive(false);
		levelUpPanel.gameObject.SetActive(false);
		askToQuitPanel.gameObject.SetActive(false);
		freeGiftBeforeRatePanel.gameObject.SetActive(false);
		askToRatePanel.gameObject.SetActive(false);
		leaveFeedbackPanel.gameObject.SetActive(false);
		powerUpInfoPanel.gameObject.SetActive(false);
		
		// Need to reset panel manager on initialization
		UIPanelManager.Instance.Clear ();
		
	}
	
	/// <summary>
	/// Saves progress and clears playTutorial so that PlayButton takes the main menu branch instead
	/// of restarting the tutorial.
	/// </summary>
	public static void MenuFromTutorial()
	{
		DataStorage.Save();
		instance.playTutorial = false;
		instance.PlayButton();
	}
	
	private void ShowStartup()
	{
		// Stop time
		Time.timeScale = 0F;
		
		// Start Menu music
		MusicManager.PlayMenuMusic ();
		
		// Show Intro panel
		PushUIPanel(introPanel);
	}
	
	/// <summary>
	/// Leaves time frozen in both branches; the tutorial branch uses the temple background and the
	/// tutorial panel rather than the main menu.
	/// </summary>
	public void PlayButton()
	{
		// Stop time
		Time.timeScale = 0F;
		
		HideAllPanels();
		
		if (playTutorial)
		{
			BackgroundManager.SetTempleBackground();
			
			PushUIPanel(tutorialGamePanel);
			TutorialManager.StartTutorialSequence();
		}
		else
		{
			ShowMainMenu();
		}
	}
	
	private void ShowFirstGameButton()
	{
		// On First Game show Controls Screen
		PushUIPanel(firstGameControlsPanel);
	}
	
	/// <summary>
	/// Writing the key marks the first game as done, so MainMenuToShowIntro will not show this
	/// panel again.
	/// </summary>
	public void FirstGameControlSelected()
	{
		PlayerPrefs.SetInt(FIRST_GAME_KEY, 1);
		PopUIPanel(firstGameControlsPanel);
	}
	
	
	#region - Continue PopUp
	public void ShowContinuePopup() // on Game Over
	{
		// Stop time
		Time.timeScale = 0F;
		
		// Shows the continue popup
		gamePanel.ShowContinuePopup();
	}
	/// <summary>
	/// Restarts the game panel's countdown but leaves Time.timeScale at 0, as ShowContinuePopup set
	/// it.
	/// </summary>
	public void HideContinuePopup()
	{
		// Hides the popup, and resumes counter
		gamePanel.HideContinuePopup();
		gamePanel.StartContinueCountdown();
	}
	#endregion

	/// <summary>
	/// The fields are stored first because SetBackground, StartMission and the later game-over
	/// handlers read them. The game panel is pushed before UISetup, and on a first game the
	/// controls panel is pushed on top of it.
	/// </summary>
	public void MainMenuToShowIntro(int buttonIndex, MissionData missionData, int activeMissionIndex, int lockedCount)
	{
		AnalyticsManager.ForceDelivery();
		
		missionButtonIndex = buttonIndex;
		missionIndex = activeMissionIndex;
		lockedMissionCount = lockedCount;
		m_currentMissionData = missionData;		
		
		HideAllPanels();
		
		SetBackground(m_currentMissionData.missionType);
		
		// Show GameCanvas, Start Level
		LevelManager.instance.StartMission(m_currentMissionData);
		PushUIPanel(gamePanel);
		
		gamePanel.UISetup();
		
		// First Game show the control panel
		if (!PlayerPrefs.HasKey(GameManager.FIRST_GAME_KEY))
		{
			ShowFirstGameButton();
		}
		
	}
	
	/// <summary>
	/// Mission types not listed here leave the current background unchanged.
	/// </summary>
	public void SetBackground(MissionType missionType)
	{
		if (missionType == MissionType.Assassination)
		{
			BackgroundManager.SetVillageBackground();
		}
		else if (missionType == MissionType.Endless)
		{
			BackgroundManager.SetTempleBackground();
		}
		else if (missionType == MissionType.Defense)
		{
			BackgroundManager.SetBambooBackground();
		}
		else if (missionType == MissionType.Infiltration)
		{
			BackgroundManager.SetGardenBackground();
		}
		else if (missionType == MissionType.Sabotage)
		{
			BackgroundManager.SetFujiBackground();
		}
		else if (missionType == MissionType.Wandering)
		{
			BackgroundManager.SetForestBackground();
		}
	}
	
	public void MainMenuToUpgrade()
	{
		// Remove Main menu
		HideAllPanels();
		
		// show Upgrade menu
		ActivateUpgradePanel(false, -1);
	}
	
	/// <summary>
	/// The shurikenID is handed to the upgrade panel along with the from-game flag;
	/// MainMenuToUpgrade passes -1 instead.
	/// </summary>
	public void ChestOpenToUpgrade(int shurikenID)
	{
		// Remove Main menu
		HideAllPanels();
		
		// show Upgrade menu
		ActivateUpgradePanel(true, shurikenID);
	}
	
	public void MainMenuToSettings()
	{
		PushUIPanel(settingsPanel);
	}
	
	public void UpgradeToMain()
	{
		// Remove Upgrade menu
		HideAllPanels();
		
		// show Main menu
		ShowMainMenu();
	}
	
	public void CloseSettingPanel()
	{
		PopUIPanel(settingsPanel);
	}

	/// <summary>
	/// Saves and despawns the level before choosing a screen: a player who owns every upgrade goes
	/// to the main menu, otherwise to the upgrade panel. The interstitial ad and analytics flush
	/// come after.
	/// </summary>
	public void InGameToUpdate()
	{
		Time.timeScale = 0F;
		
		// save player stats
		DataStorage.Save();
		
		MusicManager.PlayMenuMusic ();
		
		// Remove Cavnases
		HideAllPanels();
		
		// Remove all existing objects
		LevelManager.instance.DeSpawnAllObjects();
		
		if (PlayerStats.HaveAllUpgrades())
		{
			// Player has ALL upgrades
			// return to main menu
			ShowMainMenu();
		}
		else
		{
			// Show Upgrade menu
			ActivateUpgradePanel(true, -1);
		}
		
		// Code to show Interstial return to menu ad
		GRInterstitialAds.ReturnToMenu(false);
		
		// Push out any analytics events on main menu
		AnalyticsManager.ForceDelivery();
	}
	
	/// <summary>
	/// Pushed on top of the win panel without hiding it, so popping the level-up panel returns to
	/// the win screen.
	/// </summary>
	public void WinPanelToLevelUp()
	{
		PushUIPanel(levelUpPanel);
		levelUpPanel.ShowPanel(10);
	}
	
	public void InGameShowSettings()
	{
		PushUIPanel(settingsPanel);
	}
	
	public void InGameQuit()
	{
		// Called when Quit button pressed
		
		Time.timeScale = 0F;
		
		// Remove Cavnases
		HideAllPanels();
		
		// show Main menu
		ShowMainMenu();
	}
	
	public void StartPause()
	{
		Time.timeScale = 0F;
		
		// Remove Cavnases
		HideAllPanels();
		
		// show Main menu
		ShowMainMenu();
	}
	
	/// <summary>
	/// The pause panel is pushed over the game panel, which stays active beneath it.
	/// </summary>
	public void PauseButton()
	{				
		// Pause time
		Time.timeScale = 0F;
		
		MusicManager.StopMusic();
		
		PushUIPanel(pausePanel);
	}
	
	/// <summary>
	/// Rebuilds the stack from scratch with only the game panel, which also removes the pause
	/// panel, and restores normal time last.
	/// </summary>
	public void ResumeButton()
	{
		HideAllPanels();
		
		MusicManager.PlayInGameMusic();
		
		PushUIPanel(gamePanel);
		
		// Resume time
		Time.timeScale = 1F;
	}	
	
	/// <summary>
	/// Endless runs show the win or lose overlay depending on endlesshighscore and then the endless
	/// summary. Other missions always show the lose overlay and the failed panel.
	/// </summary>
	public void GameOverLost(bool endlesshighscore)
	{
		Time.timeScale = 0F;

		// Remove Cavnases
		HideAllPanels();

		if (m_currentMissionData.missionType == MissionType.Endless)
		{
			gameOverOverlay.gameObject.SetActive(true);
			bool bNewHighScore = false;
			if (endlesshighscore)
			{
				gameOverOverlay.ShowWinOverlay(true);
				bNewHighScore = true;
			}
			else
			{
				gameOverOverlay.ShowLoseOverlay(true);
			}

			// A missing key reads as an empty string, so the counter grows until "1.0.3" is stored
			// under reviewAsk.
			if (!"1.0.3".Equals(PlayerPrefs.GetString("reviewAsk", string.Empty)))
			{
				PlayerStats.MissionsThisVersion++;
			}
			
			endlessPanel.gameObject.SetActive(true);
			endlessPanel.UpdateEndlessPanel(m_currentMissionData, bNewHighScore);
		}
		else
		{
			gameOverOverlay.gameObject.SetActive(true);
			gameOverOverlay.ShowLoseOverlay(false);
			
			failedPanel.gameObject.SetActive(true);
			failedPanel.UpdateFailPanel(m_currentMissionData);
		}
	}

	public void GameOverWon()
	{
		StartCoroutine(DoGameOverWon());
	}
	
	/// <summary>
	/// WaitForSeconds follows scaled time, so this coroutine only advances if Time.timeScale is
	/// above 0 when GameOverWon is called; time is frozen only after the wait.
	/// </summary>
	IEnumerator DoGameOverWon()
	{
		if (m_currentMissionData.missionType != MissionType.Infiltration)
		{
			Ninja.PlayWinAnimation();

			yield return new WaitForSeconds(1F);
		}
		else
		{
			yield return new WaitForSeconds(0.2F);
		}
		LevelManager.instance.DeSpawnAllObjects();
		Time.timeScale = 0F;

		// Update Completed Mission
		bool levelUp = IncrementExperience(missionButtonIndex, missionList);

		HideAllPanels();

		// Determine type of chest awarded
		ChestAwardType chestType = GiveMissionChest();

		gameOverOverlay.gameObject.SetActive(true);
		gameOverOverlay.ShowWinOverlay(false);

		winPanel.gameObject.SetActive(true);
		winPanel.UpdateWinPanel(m_currentMissionData, levelUp, chestType);
		
		// Update MissionData
		IncrementMissionData(missionButtonIndex, missionList);

		// Give Reward if Level Up
		if (levelUp)
		{
			// Old Award, gems
			GiveLevelUpAward();
		}

		// LOGIC FOR SHOWING CUSTOM ASK FOR RATING
		if (!"1.0.3".Equals(PlayerPrefs.GetString("reviewAsk", string.Empty)))
		{
			PlayerStats.MissionsThisVersion++;
		}

		// Runs after the experience change so the achievement matches the new level.
		GiveLevelUpAchievement();
	}

	/// <summary>
	/// Levels 1 to 9 map to an achievement ID, and any other level yields an empty ID and reports
	/// nothing. The level is recorded only when the report succeeds, so a failed report is tried
	/// again on the next win.
	/// </summary>
	private void GiveLevelUpAchievement()
	{
		if(!SocialManager.IsSignedIn())
		{
			return;
		}
		int currentLevel = PlayerStats.GetExperienceLevel();
		if(!PlayerStats.HasAchievementForLevel(currentLevel))
		{
			string achievementId = string.Empty;
			switch(currentLevel)
			{
				case 1:
				{
					achievementId = "ACHIEVEMENT_LEVEL_1_ID";
					break;
				}
				case 2:
				{
					achievementId = "ACHIEVEMENT_LEVEL_2_ID";
					break;
				}
				case 3:
				{
					achievementId = "ACHIEVEMENT_LEVEL_3_ID";
					break;
				}
				case 4:
				{
					achievementId = "ACHIEVEMENT_LEVEL_4_ID";
					break;
				}
				case 5:
				{
					achievementId = "ACHIEVEMENT_LEVEL_5_ID";
					break;
				}
				case 6:
				{
					achievementId = "ACHIEVEMENT_LEVEL_6_ID";
					break;
				}
				case 7:
				{
					achievementId = "ACHIEVEMENT_LEVEL_7_ID";
					break;
				}
				case 8:
				{
					achievementId = "ACHIEVEMENT_LEVEL_8_ID";
					break;
				}
				case 9:
				{
					achievementId = "ACHIEVEMENT_LEVEL_9_ID";
					break;
				}
			}
			
			if(!string.IsNullOrEmpty(achievementId) && SocialManager.IsSignedIn())
			{
				// 100 reports the achievement as fully complete; the callback may run later, so it
				// uses the captured currentLevel.
				Social.ReportProgress(achievementId, 100f, delegate(bool success) 
				{
					if(success)
					{
						PlayerStats.SetAchievementForLevel(currentLevel);
					}
				});
			}
		}
	}

	
	#region - Button Press Sound
	public static void ButtonPress()
	{
		SoundEffects.PlaySoundFX(SoundEffects.soundList.buttonPress);
	}
	#endregion
	
	#region - Swipe Type
	public static void SetSwipeLeftSide()
	{
		instance.ninjaInput.SetSwipeType(SwipeDetectScreen.Left);
		PlayerPrefs.SetInt(SWIPE_KEY, 0);
	}
	public static void SetSwipeRightSide()
	{
		instance.ninjaInput.SetSwipeType(SwipeDetectScreen.Right);
		PlayerPrefs.SetInt(SWIPE_KEY, 1);
	}
	public static void SetSwipeOnly()
	{
		instance.ninjaInput.SetSwipeType(SwipeDetectScreen.All);
		PlayerPrefs.SetInt(SWIPE_KEY, 2);
	}
	#endregion
	
	public static void HideTestTutorial()
	{
		instance.HideAllPanels();
		instance.PushUIPanel(instance.tutorialGamePanel);
	}
	
	private void ShowMainMenu()
	{
		// The menu music switch here for some reason
		MusicManager.PlayMenuMusic ();
		
		LevelManager.instance.DeSpawnAllObjects();
		
		// Show Main menu, Using panel for this version
		ActivateMainPanel();
	}
	
	/// <summary>
	/// The buttonIndex parameter is ignored; experience comes from the mission at the
	/// static missionIndex. Returns true only if the level rose.
	/// </summary>
	public static bool IncrementExperience(int buttonIndex, MissionList missionList)
	{
		int oldLevel = PlayerStats.GetExperienceLevel();
		PlayerStats.ExperiencePointsIncrement((int)missionList.missions[missionList.GetMissionAtIndex(missionIndex)].experience);
		int newLevel = PlayerStats.GetExperienceLevel();
		
		if (newLevel > oldLevel)
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Raises the global CurrentMission by one and stores it in the given slot. The slot unlocks
	/// after the next mission's unlockTimeMinutes; for example, 30 means now plus 30 minutes.
	/// </summary>
	private static void IncrementMissionData(int buttonIndex, MissionList missionList)
	{
		ActiveMissionData activeMissionData = PlayerStats.GetActiveMissionData(buttonIndex);

		PlayerStats.CurrentMission += 1;
		activeMissionData.MissionIndex = PlayerStats.CurrentMission;
		
		DateTime currentTime = DateTime.Now;
		activeMissionData.MissionAvailableTime = currentTime.AddMinutes(missionList.missions[missionList.GetMissionAtIndex(PlayerStats.CurrentMission)].unlockTimeMinutes);
		
		PlayerStats.UpdateActiveMissionData(buttonIndex, 
			activeMissionData.MissionIndex, 
			activeMissionData.MissionAvailableTime);
	}
	
	/// <summary>
	/// Fills only the first empty slot of the four chest slots. missionIndex below 4 gives a
	/// tutorial chest; otherwise level 1 or below gives a level 1 chest and anything higher a level
	/// 2 chest. For example, missionIndex 5 at level 3 gives CHEST_LEVEL_2. With all slots full
	/// nothing is stored and CHEST_EMPTY is returned.
	/// </summary>
	private static ChestAwardType GiveMissionChest()
	{
		for(int i = 0; i < 4; i++)
		{
			if(PlayerStats.GetChestData(i).ChestType == ChestAwardType.CHEST_EMPTY)
			{
				ChestAwardType chestType = ChestAwardType.CHEST_LEVEL_2;
				if(missionIndex < 4)
				{
					chestType = ChestAwardType.CHEST_TUTORIAL;
				}
				else if (PlayerStats.GetExperienceLevel() <= 1)
				{
					chestType = ChestAwardType.CHEST_LEVEL_1;
				}
				PlayerStats.UpdateChestData(i, chestType, false);
				return chestType;
			}
		}
		return ChestAwardType.CHEST_EMPTY;
	}

	private static void GiveLevelUpAward()
	{
		PlayerStats.PlayerGemsIncrement(10);
	}
	
	/// <summary>
	/// gemCost is 0 for a free opening. The slot is emptied at the end, after the reward is granted
	/// and shown.
	/// </summary>
	public void OpenChestButton(int chestIndex, int gemCost)
	{
		HideAllPanels();
		PushUIPanel(openChestPanel);
		
		PlayerStats.PlayerChestsOpenedIncrement();
		
		CHEST_REWARD chestReward = GameData.GetChestReward();
		int shurikenId = GiveReward(chestReward);
		// If a shuriken was rolled but GiveReward returned -1, none was unlocked, so the reward
		// becomes one gem and is granted in its place.
		if(chestReward == CHEST_REWARD.SHURIKEN_1 && shurikenId == -1)
		{
			chestReward = CHEST_REWARD.GEMS_1;

			// Give gem since NO random shuriken available to award
			GiveReward(chestReward);
		}

		// SUBMIT CHEST OPENED EVENT
		if(shurikenId > 0)
		{
			// "SHURIKEN UNLOCKED"
			GRGooglePlayEvents.SubmitEvent("EVENT_SHURIKEN_UNLOCKED_ID", 1);
		}

		GRGooglePlayEvents.SubmitEvent("EVENT_CHEST_OPENED_ID", 1);

		// if gems spent to open chest, submit GEMS_SPENT_ON_CHESTS event
		if(gemCost > 0)
		{
			// GEMS_SPENT_ON_CHESTS
			GRGooglePlayEvents.SubmitEvent("EVENT_GEMS_SPENT_ON_CHESTS_ID", (uint)(gemCost));
		}

		AnalyticsManager.ChestOpened(chestReward, shurikenId, gemCost);

		openChestPanel.SetChestReward(chestReward, shurikenId);
		PlayerStats.UpdateChestData(chestIndex, ChestAwardType.CHEST_EMPTY, false);
	}
	
	/// <summary>
	/// Returns -1 for every currency reward. For a shuriken it returns the drawn ID, which is also
	/// -1 when ShurikenManager has none to offer, and in that case nothing is unlocked.
	/// </summary>
	private int GiveReward(CHEST_REWARD reward)
	{
		int newShurikenID = -1;
		switch(reward)
		{
			case CHEST_REWARD.COINS_10:
			{
				PlayerStats.PlayerGoldIncrement(10);
				break;
			}
			case CHEST_REWARD.COINS_50:
			{
				PlayerStats.PlayerGoldIncrement(50);
				break;
			}
			case CHEST_REWARD.COINS_500:
			{
				PlayerStats.PlayerGoldIncrement(500);
				break;
			}
			case CHEST_REWARD.GEMS_1:
			{
				PlayerStats.PlayerGemsIncrement(1);
				break;
			}
			case CHEST_REWARD.GEMS_10:
			{
				PlayerStats.PlayerGemsIncrement(10);
				break;
			}
			case CHEST_REWARD.SHURIKEN_1:
			{
				newShurikenID = ShurikenManager.GetRandomShurikenID();
				if (newShurikenID != -1)
				{
					ShurikenManager.UnlockNewShuriken(newShurikenID);
				}
				break;
			}
		}
		return newShurikenID;
	}
	
	public void OpenChestPanelToMainButton()
	{
		// Remove Open Chest Panel
		HideAllPanels();
		
		// show Main menu
		ActivateMainPanel();		
	}
	
	
	
	public void OpenNoChestMessagePanel(MissionButton missionButton)
	{
		PushUIPanel(noChestMessagePanel);
		noChestMessagePanel.missionButton = missionButton;
	}
	
	public void CloseNoChestDeclineMessagePanel()
	{
		PopUIPanel(noChestMessagePanel);
	}
	
	public void CloseNoChestAcceptMessagePanel()
	{
		// Update Chest Data to no chest
		noChestMessagePanel.AcceptNoChest();
		
		// Hide Panel
		PopUIPanel(noChestMessagePanel);		
	}
	
	public void OpenAskGemsToOpenChestPanel(int chestIndex)
	{
		PushUIPanel(askGemsToOpenChestPanel);
		
		// Update the message on this panel
		askGemsToOpenChestPanel.chestIndex = chestIndex;
		askGemsToOpenChestPanel.UpdateMessage();
		
	}
	
	public void CloseAskGemsToOpenChestPanel()
	{
		PopUIPanel(askGemsToOpenChestPanel);		
	}
	
	/// <summary>
	/// The cost is recomputed at the moment of the tap from the stored chest index. For example, a
	/// cost of 3 with 2 gems sends the player to the gem store and deducts nothing.
	/// </summary>
	public void UseGemToOpenChest()
	{
		PopUIPanel(askGemsToOpenChestPanel);
		
		// Subtract gem from player data
		int gemCost = GetChestOpenCost(askGemsToOpenChestPanel.chestIndex);
		if(PlayerStats.PlayerGems >= gemCost)
		{
			PlayerStats.PlayerGemsIncrement(-gemCost);
			
			// Send to OpenChestButton(index) method
			OpenChestButton(askGemsToOpenChestPanel.chestIndex, gemCost);
		}
		else 
		{
			// Goto store to buy gems
			ShowStoreButtonToGems();
		}
	}
	
	/// <summary>
	/// Cost is 1 gem per started 5 minutes of remaining time. E.g. 12 minutes gives ceil(2.4) = 3
	/// gems. With no timer running, the full wait time is used. An expired timer gives 0.
	/// </summary>
	public static int GetChestOpenCost(int chestIndex)
	{
		ChestData data = PlayerStats.GetChestData(chestIndex);
		
		// calculate minutes remaining
		float minutesRemaining = 0;
		if(data.TimerOn)
		{
			TimeSpan timeRemaining = data.ChestAvailableTime.Subtract (DateTime.Now);
			minutesRemaining = Mathf.Max(0f, (float)timeRemaining.TotalMinutes);
		}
		else 
		{
			minutesRemaining = data.WaitTimeInMinutes;
		}
		
		// every 5 minutes costs 1 gem
		int minutesPerGem = 5;
		// Float division keeps the fraction so CeilToInt can round a partly used 5-minute block
		// up.
		float gemTime = minutesRemaining / minutesPerGem;
		
		return Mathf.CeilToInt(gemTime);
	}
	
	// Gems needed for purchase in open chest, hideinfoonexit is for when it's synced with an infopanel
	public void ShowStoreButtonToGems(bool hideInfoOnExit = false)
	{
		// Stored on the store panel so HideStoreButton knows whether to hide the info panel along
		// with it.
		storePanel.hideInfoOnExit = hideInfoOnExit;
		storePanel.ShowGems();
		ActivateStorePanel();
	}
	public void ShowStoreButtonToCoins(bool hideInfoOnExit = false)
	{
		storePanel.hideInfoOnExit = hideInfoOnExit;
		storePanel.ShowCoins();
		ActivateStorePanel();
	}
	
	public void HideStoreButton()
	{
		// Hides the info panel only when the store was opened with hideInfoOnExit set.
		if (storePanel.hideInfoOnExit)
		{
			infoPanel.gameObject.SetActive(false);
		}
		
		PopUIPanel(storePanel);
	}
	
	#region - Some methods to activate panel
	/// <summary>
	/// Pushes only when the store is not already on top, so switching between the gems and coins
	/// views adds no second stack entry.
	/// </summary>
	private void ActivateStorePanel()
	{
		if(UIPanelManager.Instance.TopPanel() != storePanel)
		{
			PushUIPanel(storePanel);
			infoPanel.gameObject.SetActive(true);
			infoPanel.SetInfo();
		}
	}
	/// <summary>
	/// Shows the info panel next to the main menu and hides the ninja.
	/// </summary>
	private void ActivateMainPanel()
	{
		PushUIPanel(mainPanel);
		infoPanel.gameObject.SetActive(true);
		infoPanel.SetInfo();
		
		Ninja.HideNinja();
	}
	
	private void ActivateUpgradePanel(bool fromGame, int shurikenID)
	{
		PushUIPanel(upgradePanel);
		upgradePanel.EnterFromGame(fromGame, shurikenID);
		infoPanel.gameObject.SetActive(true);
		infoPanel.SetInfo();
	}		
	#endregion
	
	/// <summary>
	/// Grants 2 gems each time this panel is shown, before the rating choice is made.
	/// </summary>
	public void ShowFreeGiftBeforeRatePanel()
	{
		PlayerStats.PlayerGemsIncrement(2);
		PushUIPanel(freeGiftBeforeRatePanel);
	}
	public void ShowAskForRatingPanel()
	{
		PopUIPanel(freeGiftBeforeRatePanel);
		PushUIPanel(askToRatePanel);
	}
	public void ShowAskForFeedbackPanel()
	{
		PopUIPanel(freeGiftBeforeRatePanel);
		PushUIPanel(leaveFeedbackPanel);
	}
	/// <summary>
	/// Pops all three rating panels regardless of which one is showing, so every exit path from the
	/// rating flow closes the whole set.
	/// </summary>
	public void HideAllAskForRatingPanels()
	{
		PopUIPanel(freeGiftBeforeRatePanel);
		PopUIPanel(askToRatePanel);
		PopUIPanel(leaveFeedbackPanel);
	}
	public void GiveFeedback()
	{
		HideAllAskForRatingPanels();
	}
	public void RateGame()
	{
		HideAllAskForRatingPanels();
	}
	
	/// <summary>
	/// When not signed in, only a sign-in is started; the leaderboard does not open afterwards.
	/// </summary>
	public void ShowLeaderboard()
	{
		if(SocialManager.IsSignedIn())
		{
			SocialManager.ShowLeaderboard("LEADERBOARD_HIGHEST_LEVEL_ID");
		}
		else
		{
			Debug.Log("USER NOT LOGGED IN!!!!!!!");
			SocialManager.SignIn();
		}
	}
	public void ShowAchievements()
	{
		if(SocialManager.IsSignedIn())
		{
			Social.ShowAchievementsUI();
		}
		else 
		{
			Debug.Log("USER NOT LOGGED IN!!!!!!!");
			SocialManager.SignIn();
		}
	}
	public void SocialSignOut()
	{
		SocialManager.SignOut();
	}
	
	public void BackToIntroPanel()
	{
		HideAllPanels();
		PushUIPanel(introPanel);
	}
	
	public void ShowQuitPopup()
	{
		PushUIPanel(askToQuitPanel);
	}
	
	public void QuitGame()
	{
		Application.Quit();
	}
	
	public void CloseAskToQuit()
	{
		PopUIPanel(askToQuitPanel);
	}
	
	public void ShowPowerUpInfo(string title, string message)
	{
		PushUIPanel(powerUpInfoPanel);
		powerUpInfoPanel.SetInfoText(title,message);
	}
	public void HidePowerUpInfo()
	{
		PopUIPanel(powerUpInfoPanel);
	}
	
	#region - UIPanelManager method access
	/// <summary>
	/// Activates the panel before handing it to the manager, so the panel is already enabled when
	/// it is pushed.
	/// </summary>
	public void PushUIPanel(UIPanel panel)
	{
		panel.gameObject.SetActive(true);
		
		UIPanelManager.Instance.PushPanel(panel);
	}
	
	/// <summary>
	/// Pops before deactivating so the manager hands control to the panel below while this one is
	/// still active.
	/// </summary>
	public void PopUIPanel(UIPanel panel)
	{
		// List will pass back control to panel underneath it
		UIPanelManager.Instance.PopPanel(panel);
		
		// Need to hide deactivate panel
		panel.gameObject.SetActive(false);
	}
	
	public UIPanel TopUIPanel()
	{
		return UIPanelManager.Instance.TopPanel();
	}
	#endregion
	
	public void OpenReviewPage()
	{
		// Opens the store's review page for this app through the Prime31 Etcetera plugin.
		EtceteraAndroid.openReviewPageInPlayStore(false);
	}

	public void OpenEmailComposer()
	{
		EtceteraAndroid.showEmailComposer("support@studio.example", "NinjAwesome Feedback", string.Empty, false);
	}
}
