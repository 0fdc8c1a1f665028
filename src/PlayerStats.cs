/*
 * Holds the player's progress in static save-backed records: currencies, counters, five upgrade
 * tracks, high score and experience, five mission slots, four chest slots, shuriken ownership,
 * achievement flags and a mission count. Init must run with a SaveFile before any other member is
 * used, because every record stays null until then. Save then gives each record the file to write
 * into. Gold and gem changes raise OnCoinGemChanged and report an earned or spent event. Chest
 * changes raise OnChestChanged. Each upgrade purchase is paid from the gold balance.
 */
using UnityEngine;

public class PlayerStats : MonoBehaviour {

	public delegate void OnCoinGemChangedAction ();
	public delegate void OnChestChangedAction ();

	/// <summary>
	/// These events are static, so a handler stays registered across scenes until it is removed.
	/// </summary>
	public static event OnCoinGemChangedAction OnCoinGemChanged;
	public static event OnChestChangedAction OnChestChanged;

    private static LevelUpItem m_PlayerShurikenLevel;
    private static LevelUpItem m_PlayerSlideLevel;
    private static LevelUpItem m_PlayerHealthLevel;
	private static LevelUpItem m_PickupMagnetLevel;
	private static LevelUpItem m_PickupSeekerLevel;
    /// <summary>
    /// Gold, gems, ads watched and chests opened reuse LevelUpItem with no upgrade data and use
    /// Level as a plain counter.
    /// </summary>
    private static LevelUpItem m_PlayerGold;
	private static LevelUpItem m_PlayerGems;
	private static LevelUpItem m_VideoAdsWatched;
	private static LevelUpItem m_ChestsOpened;
    private static HighScoreItem m_EndlessHighScore;
    /// <summary>
    /// Experience points reuse HighScoreItem; its HighScore holds the running total, not a best
    /// value.
    /// </summary>
    private static HighScoreItem m_ExperiencePoints;
	private static CurrentMission m_currentMission;
	private static ActiveMissionData m_activeMission1;
	private static ActiveMissionData m_activeMission2;
	private static ActiveMissionData m_activeMission3;
	private static ActiveMissionData m_activeMission4;
	private static ActiveMissionData m_activeMission5;

	/// <summary>
	/// Not a save record. The upgradePrices list of this loaded asset serves as the experience
	/// thresholds that the Experience helpers below walk.
	/// </summary>
	private static UpgradableItem m_ExperienceData;

	private static ChestData m_chest1;
	private static ChestData m_chest2;
	private static ChestData m_chest3;
	private static ChestData m_chest4;

	private static ShurikenSaveData m_shuriken;

	private static AchievementsSubmitted m_achievements;
	private static MissionsThisVersion m_missionsThisVersion;


	public static void Init(SaveFile saveFile)
	{
		// Add in new items here
		m_PlayerGold = new LevelUpItem (saveFile, "Gold_Key", 0, null);
		m_PlayerGems = new LevelUpItem (saveFile, "Gems_Key", 0, null);
		m_VideoAdsWatched = new LevelUpItem (saveFile, "VideoAd_Key", 0, null);
		m_ChestsOpened = new LevelUpItem (saveFile, "ChestsOpened_Key", 0, null);

        // The as cast yields null if the asset is missing or of another type; the item then gets
        // no upgrade data.
        UpgradableItem shurikenUpgradeData = Resources.Load("Upgrades/ShurikenPowerup") as UpgradableItem;
        m_PlayerShurikenLevel = new LevelUpItem(saveFile, "playerShurikenLevel_Key", 0, shurikenUpgradeData );

        UpgradableItem slideUpgradeData = Resources.Load("Upgrades/SlidePowerup") as UpgradableItem;
        m_PlayerSlideLevel = new LevelUpItem(saveFile, "playerSlideLevel_Key", 0, slideUpgradeData);

        UpgradableItem healthUpgradeData = Resources.Load("Upgrades/HealthPowerup") as UpgradableItem;
        m_PlayerHealthLevel = new LevelUpItem(saveFile, "playerHealthLevel_Key", 0, healthUpgradeData);

        UpgradableItem pickupMagnetUpgradableData = Resources.Load("Upgrades/MagnetPickup") as UpgradableItem;
        m_PickupMagnetLevel = new LevelUpItem(saveFile, "pickupMagnetLevel_Key", 0, pickupMagnetUpgradableData);

        UpgradableItem pickupSeekerUpgradableData = Resources.Load("Upgrades/SeekerPickup") as UpgradableItem;
        m_PickupSeekerLevel = new LevelUpItem(saveFile, "pickupSeekerLevel_Key", 0, pickupSeekerUpgradableData);

        m_EndlessHighScore = new HighScoreItem(saveFile, "endlessHighScore_Key", 0);
        m_ExperiencePoints = new HighScoreItem(saveFile, "experienceLevel_Key", 0);
		m_ExperienceData = Resources.Load ("Upgrades/ExperienceLevels") as UpgradableItem;

		m_currentMission = new CurrentMission( saveFile, "currentmission_key", 4 );

		// The five slots are built with mission indices 0 to 4, matching their slot position, and
		// with the current time.
		m_activeMission1 = new ActiveMissionData(saveFile, "activemission1_key", 0, System.DateTime.Now);
		m_activeMission2 = new ActiveMissionData(saveFile, "activemission2_key", 1, System.DateTime.Now);
		m_activeMission3 = new ActiveMissionData(saveFile, "activemission3_key", 2, System.DateTime.Now);
		m_activeMission4 = new ActiveMissionData(saveFile, "activemission4_key", 3, System.DateTime.Now);
		m_activeMission5 = new ActiveMissionData(saveFile, "activemission5_key", 4, System.DateTime.Now);

		// All four chests are built empty with the current time; UpdateChestData and
		// StartChestTimer fill them in later.
		m_chest1 = new ChestData (saveFile, "chest1", ChestAwardType.CHEST_EMPTY, System.DateTime.Now );
		m_chest2 = new ChestData (saveFile, "chest2", ChestAwardType.CHEST_EMPTY, System.DateTime.Now );
		m_chest3 = new ChestData (saveFile, "chest3", ChestAwardType.CHEST_EMPTY, System.DateTime.Now );
		m_chest4 = new ChestData (saveFile, "chest4", ChestAwardType.CHEST_EMPTY, System.DateTime.Now );

		m_shuriken = new ShurikenSaveData (saveFile, "shuriken", 0);

		m_achievements = new AchievementsSubmitted (saveFile, "achievement");
		m_missionsThisVersion = new MissionsThisVersion (saveFile, "missionsThisVersion", 0);
	}

	/// <summary>
	/// Must follow Init with the same kind of SaveFile; each record writes itself into it.
	/// </summary>
	public static void Save(SaveFile saveFile)
	{
		m_PlayerGold.Save(saveFile);
		m_PlayerGems.Save (saveFile);
		m_VideoAdsWatched.Save (saveFile);
		m_ChestsOpened.Save (saveFile);

        m_PlayerShurikenLevel.Save(saveFile);
        m_PlayerSlideLevel.Save(saveFile);
        m_PlayerHealthLevel.Save(saveFile);
        m_PickupMagnetLevel.Save(saveFile);
        m_PickupSeekerLevel.Save(saveFile);
        m_EndlessHighScore.Save(saveFile);
        m_ExperiencePoints.Save(saveFile);

		m_activeMission1.Save (saveFile);
		m_activeMission2.Save (saveFile);
		m_activeMission3.Save (saveFile);
		m_activeMission4.Save (saveFile);
		m_activeMission5.Save (saveFile);

		m_currentMission.Save( saveFile );

		m_chest1.Save ( saveFile );
		m_chest2.Save ( saveFile );
		m_chest3.Save ( saveFile );
		m_chest4.Save ( saveFile );

		m_shuriken.Save (saveFile);

		m_achievements.Save (saveFile);
		m_missionsThisVersion.Save (saveFile);

    }


    #region Gold
    public static int PlayerGold
    {
        get { return m_PlayerGold.Level; }
    }

	/// <summary>
	/// There is no floor here: a negative amount spends, and callers check the balance first, as
	/// the LevelUp methods do. The event fires after the change, so handlers read the new balance.
	/// For amount -150 the spent event gets 150. An amount of 0 falls into the spent branch and
	/// reports 0.
	/// </summary>
	public static void PlayerGoldIncrement (int amount)
	{
		m_PlayerGold.Level += amount;
		if (OnCoinGemChanged != null) {
			OnCoinGemChanged ();
		}
		if (amount > 0) {
			GRGooglePlayEvents.SubmitEvent ("YOUR_COINS_EARNED_EVENT_ID", (uint)amount);
		} else {
			GRGooglePlayEvents.SubmitEvent ("YOUR_COINS_SPENT_EVENT_ID", (uint)Mathf.Abs(amount));
		}
	}

	public static int PlayerGems
	{
		get { return m_PlayerGems.Level; }
	}

	/// <summary>
	/// Follows the same rules as gold. A positive amount is reported as gems earned; zero or below
	/// is reported as gems spent, by its absolute value.
	/// </summary>
	public static void PlayerGemsIncrement (int amount)
	{
		m_PlayerGems.Level += amount;
		if (OnCoinGemChanged != null) {
			OnCoinGemChanged ();
		}
		if (amount > 0) {
			GRGooglePlayEvents.SubmitEvent ("YOUR_GEMS_EARNED_EVENT_ID", (uint)amount);
		} else {
			GRGooglePlayEvents.SubmitEvent ("YOUR_GEMS_SPENT_EVENT_ID", (uint)Mathf.Abs(amount));
		}

	}
	public static int VideoAdsWatched
	{
		get { return m_VideoAdsWatched.Level; }
	}

	/// <summary>
	/// Only counts; it raises no event and submits nothing.
	/// </summary>
	public static void PlayerVideoAdsWatchedIncrement ()
	{
		m_VideoAdsWatched.Level++;
	}

	public static int ChestsOpened
	{
		get { return m_ChestsOpened.Level; }
	}

	public static void PlayerChestsOpenedIncrement ()
	{
		m_ChestsOpened.Level++;
	}
    #endregion


    #region Shuriken
    public static int PlayerShurikenLevel
    {
        get
        {
            return m_PlayerShurikenLevel.Level;
        }
    }
    
    /// <summary>
    /// The price is read before LevelUp, so the gold charged is the price of the level just bought.
    /// Example: with 500 gold and a price of 300, the level rises by one, gold drops to 200 and the
    /// result is true. With 200 gold the result is false and nothing changes. A balance equal to
    /// the price is enough.
    /// </summary>
    public static bool PlayerShurikenLevelUp()
    {
        int price = m_PlayerShurikenLevel.CurrentPrice;

        if (PlayerGold >= price)
        {
            m_PlayerShurikenLevel.LevelUp(1);
            PlayerStats.PlayerGoldIncrement(-price);
            return true;
        }

        return false;
    }

    public static int PlayerShurikenPrice()
    {
        return m_PlayerShurikenLevel.CurrentPrice;
    }

    public static bool IsPlayerShurikenMaxLevel()
    {
        return m_PlayerShurikenLevel.IsMaxLevel();
    }

    public static int PlayerShurikenMaxLevel()
    {
        return m_PlayerShurikenLevel.MaxLevel;
    }
    #endregion


    #region Slide
    public static int PlayerSlideLevel
    {
        get
        {
            return m_PlayerSlideLevel.Level;
        }
    }

    /// <summary>
    /// Same purchase rule as the shuriken track: succeeds only when gold is at least the current
    /// price.
    /// </summary>
    public static bool PlayerSlideLevelUp()
    {
        int price = m_PlayerSlideLevel.CurrentPrice;

        if (PlayerGold >= price)
        {
            m_PlayerSlideLevel.LevelUp(1);
            PlayerStats.PlayerGoldIncrement(-price);
            return true;
        }

        return false;
    }

    public static int PlayerSlidePrice()
    {
        return m_PlayerSlideLevel.CurrentPrice;
    }

    public static bool IsPlayerSlideMaxLevel()
    {
        return m_PlayerSlideLevel.IsMaxLevel();
    }

    public static int PlayerSlideMaxLevel()
    {
        return m_PlayerSlideLevel.MaxLevel;
    }
    #endregion


    #region Health
    public static int PlayerHealthLevel
    {
        get
        {
            return m_PlayerHealthLevel.Level;
        }
    }

    /// <summary>
    /// Same purchase rule: the level goes up and gold is charged only when PlayerGold is at least
    /// the price.
    /// </summary>
    public static bool PlayerHealthLevelUp()
    {
        int price = m_PlayerHealthLevel.CurrentPrice;

        if (PlayerGold >= price)
        {
            m_PlayerHealthLevel.LevelUp(1);
            PlayerStats.PlayerGoldIncrement(-price);
            return true;
        }

        return false;
    }

    public static int PlayerHealthPrice()
    {
        return m_PlayerHealthLevel.CurrentPrice;
    }

    public static bool IsPlayerHealthMaxLevel()
    {
        return m_PlayerHealthLevel.IsMaxLevel();
    }

    public static int PlayerHealthMaxLevel()
    {
        return m_PlayerHealthLevel.MaxLevel;
    }
    #endregion

	#region Pickup Magnet
	public static int PickupMagnetLevel
	{
		get
		{
			return m_PickupMagnetLevel.Level;
		}
	}

	/// <summary>
	/// Same purchase rule as the other upgrade tracks.
	/// </summary>
	public static bool PickupMagnetLevelUp()
	{
		int price = m_PickupMagnetLevel.CurrentPrice;

		if (PlayerGold >= price)
		{
			m_PickupMagnetLevel.LevelUp(1);
			PlayerStats.PlayerGoldIncrement(-price);
			return true;
		}

		return false;
	}

	public static int PickupMagnetPrice()
	{
		return m_PickupMagnetLevel.CurrentPrice;
	}

	public static bool IsPickupMagnetMaxLevel()
	{
		return m_PickupMagnetLevel.IsMaxLevel();
	}

	public static int PickupMagnetMaxLevel()
	{
		return m_PickupMagnetLevel.MaxLevel;
	}

	/// <summary>
	/// Gives callers the loaded upgrade asset for this track; it is null if that asset failed to
	/// load.
	/// </summary>
	public static UpgradableItem PickupMagnetUpgradableItem()
	{
		return m_PickupMagnetLevel.UpgradableItemData;
	}
	#endregion

	#region Pickupt Seeker
	public static int PickupSeekerLevel
	{
		get
		{
			return m_PickupSeekerLevel.Level;
		}
	}

	/// <summary>
	/// Same purchase rule as the other upgrade tracks.
	/// </summary>
	public static bool PickupSeekerLevelUp()
	{
		int price = m_PickupSeekerLevel.CurrentPrice;

		if (PlayerGold >= price)
		{
			m_PickupSeekerLevel.LevelUp(1);
			PlayerStats.PlayerGoldIncrement(-price);
			return true;
		}

		return false;
	}

	public static int PickupSeekerPrice()
	{
		return m_PickupSeekerLevel.CurrentPrice;
	}

	public static bool IsPickupSeekerMaxLevel()
	{
		return m_PickupSeekerLevel.IsMaxLevel();
	}

	public static int PickupSeekerMaxLevel()
	{
		return m_PickupSeekerLevel.MaxLevel;
	}

	/// <summary>
	/// Returns the seeker track's upgrade asset, or null if it failed to load.
	/// </summary>
	public static UpgradableItem PickupSeekerUpgradableItem()
	{
		return m_PickupSeekerLevel.UpgradableItemData;
	}

	#endregion

	#region Endless High Score

	public static int EndlessHighScore
	{
		get 
		{
            return m_EndlessHighScore.HighScore;
		}

	}
	
    /// <summary>
    /// Only a strictly higher score replaces the stored one. A tie returns false and is not
    /// written.
    /// </summary>
    public static bool EndlessHighScoreSubmit(int score)
    {
		if (score > m_EndlessHighScore.HighScore)
        {
            m_EndlessHighScore.HighScore = score;
            return true;
        }
        return false;
    }
    #endregion

    #region Experience
    public static int ExperiencePoints
    {
        get
        {
            return m_ExperiencePoints.HighScore;
        }
    }

    /// <summary>
    /// Adds to the running total through the HighScore setter, so a negative amount lowers it.
    /// </summary>
    public static void ExperiencePointsIncrement(int amount)
    {
        m_ExperiencePoints.HighScore = PlayerStats.ExperiencePoints + amount;
    }
    #endregion



	#region Mission
	public static int CurrentMission
	{
		get 
		{
			return m_currentMission.MissionIndex;
		}
		set
		{
			m_currentMission.MissionIndex = value;
		}
	}
	#endregion

	#region Active Missions
	/// <summary>
	/// Indices 0 to 4 map to the five slots; any other value falls back to the first slot.
	/// </summary>
	public static ActiveMissionData GetActiveMissionData( int buttonIndex )
	{
		switch (buttonIndex) {
		case 0:
			return m_activeMission1;
		case 1:
			return m_activeMission2;
		case 2:
			return m_activeMission3;
		case 3:
			return m_activeMission4;
		case 4:
			return m_activeMission5;
		default:
			return m_activeMission1;
		}
	}

	/// <summary>
	/// An index outside 0 to 4 changes nothing.
	/// </summary>
	public static void UpdateActiveMissionData( int buttonIndex, int missionIndex, System.DateTime availableTime )
	{
		switch (buttonIndex) {
		case 0:
			m_activeMission1.MissionIndex = missionIndex;
			m_activeMission1.MissionAvailableTime = availableTime;
			break;
		case 1:
			m_activeMission2.MissionIndex = missionIndex;
			m_activeMission2.MissionAvailableTime = availableTime;
			break;
		case 2:
			m_activeMission3.MissionIndex = missionIndex;
			m_activeMission3.MissionAvailableTime = availableTime;
			break;
		case 3:
			m_activeMission4.MissionIndex = missionIndex;
			m_activeMission4.MissionAvailableTime = availableTime;
			break;
		case 4:
			m_activeMission5.MissionIndex = missionIndex;
			m_activeMission5.MissionAvailableTime = availableTime;
			break;
		}
	}
	#endregion

	#region Experience
	/// <summary>
	/// Counts how many thresholds from index 1 on the points have reached, stopping at the first
	/// one not reached. Entry 0 is never compared. With thresholds [0, 100, 250, 500] and 300
	/// points: 300 ≥ 100 gives 1, 300 ≥ 250 gives 2, 300 &lt; 500 stops, so the level is 2. The
	/// highest possible level is Count − 1.
	/// </summary>
	public static int GetExperienceLevel()
	{
		int level = 0;
		for (int i = 1; i < m_ExperienceData.upgradePrices.Count; ++i) 
		{
			if( ExperiencePoints < m_ExperienceData.upgradePrices[i] )
			{
				break;
			}
			level++;
		}

		return (level);
	}

	/// <summary>
	/// Returns the threshold of the current level, 250 in the example above.
	/// </summary>
	public static int GetExperienceNextMin()
	{
		int level = GetExperienceLevel ();
		return (m_ExperienceData.upgradePrices[level]);
	}

	/// <summary>
	/// Returns the threshold of the next level, 500 in the example. At the top level the next index
	/// is past the list, so it returns 0.
	/// </summary>
	public static int GetExperienceNextMax()
	{
		int level = GetExperienceLevel () + 1;
		if( level >= m_ExperienceData.upgradePrices.Count )
		{
			return (0);
		}
		return (m_ExperienceData.upgradePrices[GetExperienceLevel() + 1] );
	}
	#endregion

	#region Upgrades
	/// <summary>
	/// True only when all five upgrade tracks are at their maximum level.
	/// </summary>
	public static bool HaveAllUpgrades()
	{
		if( m_PlayerShurikenLevel.IsMaxLevel () &&
		    m_PlayerSlideLevel.IsMaxLevel () &&
		    m_PlayerHealthLevel.IsMaxLevel () &&
		    m_PickupMagnetLevel.IsMaxLevel () &&
		    m_PickupSeekerLevel.IsMaxLevel () )
		{
			return (true);
		}
		return (false);
	}
	#endregion


	#region Chest
	/// <summary>
	/// Indices 0 to 3 map to the four chests; any other value returns the first chest.
	/// </summary>
	public static ChestData GetChestData( int chestIndex )
	{
		switch (chestIndex) {
		case 0:
			return m_chest1;
		case 1:
			return m_chest2;
		case 2:
			return m_chest3;
		case 3:
			return m_chest4;
		}
		return (m_chest1);
	}

	/// <summary>
	/// The wait is 30 minutes unless the type is the tutorial chest (1) or a level-1 chest (10).
	/// This only stores the wait; the available time is set later by StartChestTimer.
	/// OnChestChanged fires even when the index matches no chest.
	/// </summary>
	public static void UpdateChestData( int chestIndex, ChestAwardType chestAwardType, bool timerOn )
	{
		int waitTime = 30;
		if (chestAwardType == ChestAwardType.CHEST_TUTORIAL)
			waitTime = 1;
		if (chestAwardType == ChestAwardType.CHEST_LEVEL_1)
			waitTime = 10;
		switch (chestIndex) {
		case 0:
			m_chest1.ChestType = chestAwardType;
			m_chest1.WaitTimeInMinutes = waitTime;
			m_chest1.TimerOn = timerOn;
			break;
		case 1:
			m_chest2.ChestType = chestAwardType;
			m_chest2.WaitTimeInMinutes = waitTime;
			m_chest2.TimerOn = timerOn;
			break;
		case 2:
			m_chest3.ChestType = chestAwardType;
			m_chest3.WaitTimeInMinutes = waitTime;
			m_chest3.TimerOn = timerOn;
			break;
		case 3:
			m_chest4.ChestType = chestAwardType;
			m_chest4.WaitTimeInMinutes = waitTime;
			m_chest4.TimerOn = timerOn;
			break;
		}
		if (OnChestChanged != null) {
			OnChestChanged ();
		}
	}

	/// <summary>
	/// Sets the available time to the local clock plus the stored wait, so a level-1 chest becomes
	/// available 10 minutes after this call. An index outside 0 to 3 changes nothing but still
	/// raises OnChestChanged.
	/// </summary>
	public static void StartChestTimer(int chestIndex)
	{
		switch (chestIndex) {
		case 0:
			m_chest1.ChestAvailableTime = System.DateTime.Now.AddMinutes( m_chest1.WaitTimeInMinutes );
			m_chest1.TimerOn = true;
			break;
		case 1:
			m_chest2.ChestAvailableTime = System.DateTime.Now.AddMinutes( m_chest2.WaitTimeInMinutes );
			m_chest2.TimerOn = true;
			break;
		case 2:
			m_chest3.ChestAvailableTime = System.DateTime.Now.AddMinutes( m_chest3.WaitTimeInMinutes );
			m_chest3.TimerOn = true;
			break;
		case 3:
			m_chest4.ChestAvailableTime = System.DateTime.Now.AddMinutes( m_chest4.WaitTimeInMinutes );
			m_chest4.TimerOn = true;
			break;
		}
		if (OnChestChanged != null) {
			OnChestChanged ();
		}
	}
	#endregion

	#region currentShuriken
	public static int CurrentShuriken
	{
		get 
		{
			return m_shuriken.ShurikenID;
		}
		set
		{
			m_shuriken.ShurikenID = value;
		}
	}

	/// <summary>
	/// Records the id in the shuriken save data; ShurikenManager calls this after setting its own
	/// unlocked flag.
	/// </summary>
	public static void UnlockNewShuriken(int id)
	{
		m_shuriken.AddUnlockedShuriken (id);
	}

	public static System.Collections.Generic.List<int> GetUnlockedShurikens()
	{
		return m_shuriken.UnlockedShurikens;
	}

	public static int GetUnlockedShurikenCount()
	{
		return m_shuriken.UnlockedShurikens.Count;
	}
	#endregion

	#region achievements
	/// <summary>
	/// Only levels 1 to 9 have flags; any other level reads as already set.
	/// </summary>
	public static bool HasAchievementForLevel( int level )
	{
		switch (level) {
		case 1:
			return m_achievements.Level1;
		case 2:
			return m_achievements.Level2;
		case 3:
			return m_achievements.Level3;
		case 4:
			return m_achievements.Level4;
		case 5:
			return m_achievements.Level5;
		case 6:
			return m_achievements.Level6;
		case 7:
			return m_achievements.Level7;
		case 8:
			return m_achievements.Level8;
		case 9:
			return m_achievements.Level9;
		}
		return (true);
	}

	/// <summary>
	/// Levels outside 1 to 9 are ignored.
	/// </summary>
	public static void SetAchievementForLevel( int level )
	{
		switch (level) {
		case 1:
			m_achievements.Level1 = true;
			break;
		case 2:
			m_achievements.Level2 = true;
			break;
		case 3:
			m_achievements.Level3 = true;
			break;
		case 4:
			m_achievements.Level4 = true;
			break;
		case 5:
			m_achievements.Level5 = true;
			break;
		case 6:
			m_achievements.Level6 = true;
			break;
		case 7:
			m_achievements.Level7 = true;
			break;
		case 8:
			m_achievements.Level8 = true;
			break;
		case 9:
			m_achievements.Level9 = true;
			break;
		}
	}
	#endregion

	#region MissionsThisVersion
	/// <summary>
	/// Reads and writes the stored mission count directly, with no checks.
	/// </summary>
	public static int MissionsThisVersion
	{
		get
		{
			return m_missionsThisVersion.MissionCount;
		}
		set
		{
			m_missionsThisVersion.MissionCount = value;
		}
	}
	#endregion
}
