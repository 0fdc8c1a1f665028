/*
 * Value types that keep upgrade levels, high scores, missions, chests, unlocked shurikens and
 * achievement flags in memory and back them with a SaveFile. Each constructor reads its values
 * under the key it is given, or under keys built from it with suffixes, and each Save writes those
 * same keys back, so loading and saving must use matching keys. Integer values sit in GRRuntimeInt
 * fields and are read and written through their Value. Dates are saved in the round-trip format
 * and read back with fallbacks for older text.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Tracks an upgrade level, capped at the number of upgrade prices, and the price of the next
/// level, where the price for level n is upgradePrices[n].
/// </summary>
public struct LevelUpItem
{
    GRRuntimeInt m_level;
    /// <summary>
    /// Set to int.MaxValue when there is no item or no price list, which leaves the level uncapped.
    /// </summary>
    int m_maxLevel;
    string m_saveKey;
    List<int> m_prices;
    int m_currentPrice;
    UpgradableItem m_item;
    
    public LevelUpItem(SaveFile saveFile, string saveKey, int defaultValue, UpgradableItem item) : this()
    {
        m_item = item;
        
        if (m_item == null || m_item.upgradePrices == null)
            m_maxLevel = int.MaxValue;
        else
            m_maxLevel = m_item.upgradePrices.Count;
        
        m_saveKey = saveKey;
        Level = saveFile.GetInt(m_saveKey, defaultValue);
        
        // Clamped on load. Example: prices of 100, 200 and 300 give a max of 3. A saved 5 becomes
        // 3, and because 3 is not below the count the price is 0. A saved 1 gives a price of 200.
        if (Level > m_maxLevel)
            Level = m_maxLevel;
        
        if (m_item != null)
            m_prices = m_item.upgradePrices;
        
        if (m_prices != null && Level < m_prices.Count)
            m_currentPrice = m_prices[Level];
        else
            m_currentPrice = 0;
    }

    public int Level 
    { 
        get { return m_level.Value; } 
        set { m_level.Value = value; } 
    }

    public void LevelUp(int amount)
    {
        // Raises the level, then either clamps it to the max or refreshes the price. With three
        // prices, LevelUp(1) from 1 gives level 2 and price 300. From 2 it gives 3, which equals
        // the max but is not below the price count, so the price becomes int.MaxValue. Going past
        // the max clamps the level and leaves the price unchanged.
        Level += amount;

        if (Level > m_maxLevel)
        {
            Level = m_maxLevel;
        }
        else
        {
            if (Level < m_prices.Count)
            {
                m_currentPrice = m_prices[Level];
            }
            else
            {
                Debug.Log("XXXXXXX PROBLEM");
                m_currentPrice = int.MaxValue;
            }
        }
    }

    public bool IsMaxLevel()
    {
        if (Level >= m_maxLevel)
        {
            return true;
        }

        return false;
    }


    public int MaxLevel
    {
        get { return m_maxLevel; }
    }

    public int CurrentPrice 
    {
        get { return m_currentPrice; }
    }

    public UpgradableItem UpgradableItemData
    {
        get { return m_item; }
    }
    
    /// <summary>
    /// Writes only the level; the price is worked out again from the item on the next load.
    /// </summary>
    public void Save(SaveFile saveFile)
    {
        saveFile.SetInt(m_saveKey, Level);
    }
}

/// <summary>
/// Holds one saved integer under a single key. Nothing here compares scores, so the code that sets
/// HighScore decides whether a value is higher.
/// </summary>
public struct HighScoreItem
{
    GRRuntimeInt m_highscore;
    string m_saveKey;

    public HighScoreItem(SaveFile saveFile, string saveKey, int defaultValue) : this()
    {
        m_saveKey = saveKey;
        HighScore = saveFile.GetInt(m_saveKey, defaultValue);
    }

    public int HighScore
    {
        get { return m_highscore.Value; }
        set { m_highscore.Value = value; }
    }

    public void Save(SaveFile saveFile)
    {
        saveFile.SetInt(m_saveKey, HighScore);
    }
}

/// <summary>
/// A mission index stored under the key as given, with no bounds check.
/// </summary>
public struct CurrentMission
{
    GRRuntimeInt m_missionIndex;
    string m_saveKey;

    public CurrentMission(SaveFile saveFile, string saveKey, int defaultValue) : this()
    {
        m_saveKey = saveKey;
        MissionIndex = saveFile.GetInt(m_saveKey, defaultValue);
    }


    public int MissionIndex
    {
        get { return m_missionIndex.Value; }
        set { m_missionIndex.Value = value; }
    }

    public void Save(SaveFile saveFile)
    {
        saveFile.SetInt(m_saveKey, MissionIndex);
    }
}

/// <summary>
/// A mission index and the time it becomes available, stored under the key plus "_index" and
/// "_time".
/// </summary>
public struct ActiveMissionData
{
    GRRuntimeInt m_missionIndex;
    DateTime m_missionAvailableTime;
    string m_saveKey;

    public ActiveMissionData(SaveFile saveFile, string saveKey, int defaultValue, DateTime defaultAvailableTime) : this()
    {
        m_saveKey = saveKey;
        MissionIndex = saveFile.GetInt(m_saveKey+"_index", defaultValue);

        string mTime = saveFile.GetString(m_saveKey+"_time", string.Empty);
        // A missing or empty time string makes the mission available from the current local time.
        if (string.IsNullOrEmpty(mTime))
        {
            MissionAvailableTime = DateTime.Now;
        }
        else
        {
            // Save writes the round-trip format, which reads the same in every culture; an older
            // save's text is in the current culture or, if the culture changed, the invariant one.
            DateTime time;
            if (!DateTime.TryParseExact(mTime, "o", CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out time) && !DateTime.TryParse(mTime, out time))
            {
                // Last fallback. Convert.ToDateTime throws a FormatException when the text fits
                // none of the three readings, so a corrupt value stops construction.
                time = Convert.ToDateTime(mTime, CultureInfo.InvariantCulture);
            }
            MissionAvailableTime = time;
        }
    }

    public int MissionIndex
    {
        get { return m_missionIndex.Value; }
        set { m_missionIndex.Value = value; }
    }

    public DateTime MissionAvailableTime
    {
        get { return m_missionAvailableTime; }
        set { m_missionAvailableTime = value; }
    }

    public void Save(SaveFile saveFile)
    {
        saveFile.SetInt(m_saveKey+"_index", MissionIndex);
        // Written in the round-trip format, so a change of the device's culture still reads it back.
        saveFile.SetString(m_saveKey+"_time", MissionAvailableTime.ToString("o"));
    }
}

/// <summary>
/// A chest's type, availability time, wait in minutes and timer flag, stored under the key plus
/// "_type", "_time", "_waitTime" and "_timerOn".
/// </summary>
public struct ChestData
{
    DateTime m_chestAvailableTime;
    GRRuntimeInt m_chestType;
    string m_saveKey;

    GRRuntimeInt m_timerOn;
    GRRuntimeInt m_waitTime;

    public ChestData(SaveFile saveFile, string saveKey, ChestAwardType defaultChestType, DateTime defaultAvailableTime) : this()
    {
        m_saveKey = saveKey;

        string cTime = saveFile.GetString(m_saveKey+"_time", string.Empty);
        // An empty or missing time makes the chest available from the current local time.
        if (string.IsNullOrEmpty(cTime))
        {
            ChestAvailableTime = DateTime.Now;
        }
        else
        {
            // Read as in ActiveMissionData.
            DateTime time;
            if (!DateTime.TryParseExact(cTime, "o", CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out time) && !DateTime.TryParse(cTime, out time))
            {
                time = Convert.ToDateTime(cTime, CultureInfo.InvariantCulture);
            }
            ChestAvailableTime = time;
        }
        
        WaitTimeInMinutes = saveFile.GetInt(m_saveKey+"_waitTime", 0);
        // The timer flag is stored as an int: 0 means off and any other value means on. Save
        // writes 1 for on.
        TimerOn = (saveFile.GetInt(m_saveKey+"_timerOn", 0) == 0) ? false : true;
        // The saved int is cast straight to ChestAwardType, so a stored number that matches no
        // member still loads as that raw value.
        ChestType = (ChestAwardType)saveFile.GetInt(m_saveKey+"_type", (int)defaultChestType);
    }

    public ChestAwardType ChestType 
    {
        get { return (ChestAwardType)m_chestType.Value; }
        set { m_chestType.Value = (int)value; }
    }

    public DateTime ChestAvailableTime
    {
        get { return m_chestAvailableTime; }
        set { m_chestAvailableTime = value; }
    }

    public bool TimerOn
    {
        get { return (m_timerOn.Value == 0) ? false : true; }
        set { m_timerOn.Value = (value) ? 1 : 0; }
    }

    public int WaitTimeInMinutes
    {
        get { return m_waitTime.Value; }
        set { m_waitTime.Value = value;  }
    }

    public void Save(SaveFile saveFile)
    {
        // Saved in the round-trip format, so the first read attempt in the constructor succeeds.
        saveFile.SetString(m_saveKey+"_time", ChestAvailableTime.ToString("o"));
        saveFile.SetInt(m_saveKey+"_type", (int)ChestType);
        saveFile.SetInt(m_saveKey+"_waitTime", WaitTimeInMinutes);
        saveFile.SetInt(m_saveKey+"_timerOn", (TimerOn) ? 1 : 0); 
    }
}

/// <summary>
/// The selected shuriken id, stored under the key plus "_cur", and the unlocked ids, stored as a
/// comma-separated list under the key plus "_list".
/// </summary>
public struct ShurikenSaveData
{
    GRRuntimeInt m_shurikenId;
    List<int> m_unlockedShurikens;

    string m_saveKey;

    public ShurikenSaveData(SaveFile saveFile, string saveKey, int defaultShurikenID) : this()
    {
        m_saveKey = saveKey;

        ShurikenID = saveFile.GetInt(m_saveKey+"_cur", defaultShurikenID);

        m_unlockedShurikens = new List<int>();

        string unlockedListStr = saveFile.GetString(m_saveKey+"_list", string.Empty);
        // An empty string splits into one empty entry, which fails TryParse, so a missing list
        // loads as empty. Non-numeric and repeated entries are skipped the same way; for example,
        // "3,x,3,5" loads as 3 and 5.
        string [] unlockIDs = unlockedListStr.Split(',');

        for (int i = 0; i < unlockIDs.Length; i++)
        {
            int id = 0;
            if (int.TryParse(unlockIDs[i], out id)  && ! m_unlockedShurikens.Contains(id))
            {
                m_unlockedShurikens.Add(id);
            }
        }
    }

    public int ShurikenID 
    {
        get { return m_shurikenId.Value; }
        set { m_shurikenId.Value = value; }
    }

    /// <summary>
    /// Returns the live list rather than a copy, so changes made through it are saved. Copies of
    /// this struct also share the same list.
    /// </summary>
    public List<int> UnlockedShurikens
    {
        get { return m_unlockedShurikens; }
    }

    /// <summary>
    /// Ignores ids that are already present, which keeps the list free of duplicates.
    /// </summary>
    public void AddUnlockedShuriken(int id)
    {
        if (!m_unlockedShurikens.Contains(id))
        {
            m_unlockedShurikens.Add(id);
        }
    }

    public void Save(SaveFile saveFile)
    {
        saveFile.SetInt(m_saveKey+"_cur", ShurikenID);

        System.Text.StringBuilder unlockString = new System.Text.StringBuilder();
        // Commas go only between entries, so 3 and 5 give "3,5". An empty list writes an empty
        // string, which loads back as empty.
        for (int i = 0; i < m_unlockedShurikens.Count; i++)
        {
            unlockString.Append(m_unlockedShurikens[i].ToString());
            if (i < m_unlockedShurikens.Count-1)
            {
                unlockString.Append(",");
            }
        }

        saveFile.SetString(m_saveKey+"_list", unlockString.ToString());
    }
}

/// <summary>
/// Nine flags stored as ints under the key followed directly by "level1" to "level9", with no
/// separator.
/// </summary>
public struct AchievementsSubmitted
{
    string m_saveKey;
    int level1;
    int level2;
    int level3;
    int level4;
    int level5;
    int level6;
    int level7;
    int level8;
    int level9;
    
    /// <summary>
    /// Any nonzero stored value reads as true and is written back unchanged until its setter
    /// assigns 1 or 0.
    /// </summary>
    public AchievementsSubmitted(SaveFile saveFile, string saveKey)
    {
        m_saveKey = saveKey;
        level1 = saveFile.GetInt(m_saveKey+"level1", 0);
        level2 = saveFile.GetInt(m_saveKey+"level2", 0);
        level3 = saveFile.GetInt(m_saveKey+"level3", 0);
        level4 = saveFile.GetInt(m_saveKey+"level4", 0);
        level5 = saveFile.GetInt(m_saveKey+"level5", 0);
        level6 = saveFile.GetInt(m_saveKey+"level6", 0);
        level7 = saveFile.GetInt(m_saveKey+"level7", 0);
        level8 = saveFile.GetInt(m_saveKey+"level8", 0);
        level9 = saveFile.GetInt(m_saveKey+"level9", 0);
    }
    
    public bool Level1
    {
        get { return (level1 == 0) ? false : true; } 
        set { level1 = (value) ? 1 : 0; } 
    }
    
    public bool Level2
    {
        get { return (level2 == 0) ? false : true; } 
        set { level2 = (value) ? 1 : 0; } 
    }
    
    public bool Level3
    {
        get { return (level3 == 0) ? false : true; } 
        set { level3 = (value) ? 1 : 0; } 
    }
    
    public bool Level4
    {
        get { return (level4 == 0) ? false : true; } 
        set { level4 = (value) ? 1 : 0; } 
    }
    
    public bool Level5
    {
        get { return (level5 == 0) ? false : true; } 
        set { level5 = (value) ? 1 : 0; } 
    }
    
    public bool Level6
    {
        get { return (level6 == 0) ? false : true; } 
        set { level6 = (value) ? 1 : 0; } 
    }
    
    public bool Level7
    {
        get { return (level7 == 0) ? false : true; } 
        set { level7 = (value) ? 1 : 0; } 
    }
    
    public bool Level8
    {
        get { return (level8 == 0) ? false : true; } 
        set { level8 = (value) ? 1 : 0; } 
    }
    
    public bool Level9
    {
        get { return (level9 == 0) ? false : true; } 
        set { level9 = (value) ? 1 : 0; } 
    }


    public void Save(SaveFile saveFile)
    {
        saveFile.SetInt(m_saveKey + "level1", level1);
        saveFile.SetInt(m_saveKey + "level2", level2);
        saveFile.SetInt(m_saveKey + "level3", level3);
        saveFile.SetInt(m_saveKey + "level4", level4);
        saveFile.SetInt(m_saveKey + "level5", level5);
        saveFile.SetInt(m_saveKey + "level6", level6);
        saveFile.SetInt(m_saveKey + "level7", level7);
        saveFile.SetInt(m_saveKey + "level8", level8);
        saveFile.SetInt(m_saveKey + "level9", level9);
    }
}

/// <summary>
/// A single mission count stored under the key as given; the caller's default is used when the key
/// is missing.
/// </summary>
public struct MissionsThisVersion
{
    GRRuntimeInt m_missionCount;
    string m_saveKey;
    
    public MissionsThisVersion(SaveFile saveFile, string saveKey, int defaultValue) : this()
    {
        m_saveKey = saveKey;
        MissionCount = saveFile.GetInt(m_saveKey, defaultValue);
    }
    
    public int MissionCount
    {
        get { return m_missionCount.Value; }
        set { m_missionCount.Value = value; }
    }
    
    public void Save(SaveFile saveFile)
    {
        saveFile.SetInt(m_saveKey, MissionCount);
    }
}
