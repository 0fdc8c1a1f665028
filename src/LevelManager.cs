/*
 * Builds a mission level from sections stored as BSON text assets and lays them end to end along
 * x. It also tracks the mission counters that decide a win or a loss. StartMission resets the
 * counters and calls LoadMissionList, which seeds a shared System.Random, loads the section pools
 * and places a start section plus four more. After that, each spawn-ground marker that reaches
 * TheCollectorGround calls SpawnNextSection to add one more section. Most state is static and
 * reached through the singleton instance. LateUpdate checks the goal each frame, and EndMission
 * leads to the continue popup, a tutorial reset or FinishEndMission.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Kernys.Bson;

public class LevelManager : MonoBehaviour
{
    /// <summary>
    /// Only the first LevelManager to wake claims this. Many static methods below read the mission
    /// data through it, so they depend on Awake having run.
    /// </summary>
    public static LevelManager instance = null;

    public GameManager m_gameManager;
    public Transform groundStartPoint;
    public CameraFollow cameraFollow;

    [HideInInspector]
    public Ninja ninja;

    //Ground management
    private static Vector3 nextGroundPos;

    //Level Data
    private static byte[][] sectionDataVeryEasy;
    private static byte[][] sectionDataEasy;
    private static byte[][] sectionDataMedium;

    /// <summary>
    /// The special pools are used only for sections that the special-section countdown in
    /// AddNewSection marks. LoadSectionBytes fills them from the mission's level groups, as it does
    /// the normal pools.
    /// </summary>
    private static byte[][] specialSectionDataVeryEasy;
    private static byte[][] specialSectionDataEasy;
    private static byte[][] specialSectionDataMedium;

    /// <summary>
    /// Raw BSON bytes of the fixed sections: the opening section, the randomly chosen first part of
    /// the end sequence, and the win section placed after it.
    /// </summary>
    private static byte[] startSectionData;
    private static byte[] winSectionStartData;
    private static byte[] winSectionData;
    public string startSection = "StartSection";
    public string winSection = "WinSection";

    [SerializeField]
    private LayerMask m_cleanUpMask;

    private MissionData m_missionData;
    private bool m_checkForWin = false;

    //In-game status
    private static int m_crushedBridges = 0;
    private static int m_soldiersKilled = 0;
    private static int m_shrineCount = 0;
    private static int m_scrollCount = 0;
    /// <summary>
    /// Travel distances at which the next magnet or seeker pickup becomes due, checked by
    /// PlaceMagnetPickup and PlaceSeekerPickup.
    /// </summary>
    private static float m_nextMagnetDistance = 0f;
    private static float m_nextSeekerDistance = 0f;

    private static int m_continueUsed = 0;

    //Special Section
    private static int m_currentMissionSectionCount = 0;
    /// <summary>
    /// Sections counted since the last special one, and the count at which the next special section
    /// is due.
    /// </summary>
    private static int m_nextMissionSectionCount = 0;

    //Infiltration
    private static float m_endSequenceWidth = 0f;
    /// <summary>
    /// The start flag is raised once placed width plus the end sequence reaches the goal.
    /// m_endLoaded then keeps the end sections from being added a second time.
    /// </summary>
    private static bool m_startEndSequence = false;
    private static bool m_endLoaded = false;
    private static bool m_missionEnded = false;
    /// <summary>
    /// Set to true only by StartMission and cleared when a continue is taken, so each mission
    /// offers the continue popup at most once.
    /// </summary>
    private static bool m_offerContinue = false;
    private static float m_infiltrationDistance = 0f;

    //Tutorial
    public static bool tutorialMode = false;

    //very easy
    private static bool useVeryEasy = false;
    
    public static int CrushedBridges
    {
        get { return m_crushedBridges; }
        set { m_crushedBridges = value; }
    }

    public static int SoldiersKilled
    {
        get { return m_soldiersKilled; }
        set { m_soldiersKilled = value; }
    }

    public static int Shrines
    {
        get { return m_shrineCount; }
        set { m_shrineCount = value; }
    }

    public static int Scrolls
    {
        get { return m_scrollCount; }
        set { m_scrollCount = value; }
    }

    public static float NextMagnetDistance
    {
        get { return m_nextMagnetDistance; }
        set { m_nextMagnetDistance = value; }
    }

    public static float NextSeekerDistance
    {
        get { return m_nextSeekerDistance; }
        set { m_nextSeekerDistance = value; }
    }

    public static float InfiltrationDistance
    {
        get { return m_infiltrationDistance; }
    }

    [SerializeField]
    private LayerMask m_enemyMask;
    /// <summary>
    /// Drives every section choice, so a layout depends only on its seed. Pickup spacing uses
    /// UnityEngine.Random and does not consume draws from it.
    /// </summary>
    private static System.Random seededRandom;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    /// <summary>
    /// Clears level objects, resets the ninja and ground position and reseeds. It loads no sections
    /// and leaves the mission counters as they are. With tutorialMode set, both pickup distances
    /// are pushed far out.
    /// </summary>
    public void ResetForTutorial()
    {
        tutorialMode = true;
        m_missionEnded = false;

        ninja.gameObject.SetActive(true);
        DeSpawnAllObjects();
        ninja.ResetNinja();
        nextGroundPos = groundStartPoint.position;
        InitRandom(Random.Range(System.Int32.MinValue, System.Int32.MaxValue));

        SetNextMagnetDistance();
        SetNextSeekerDistance();
    }

    /// <summary>
    /// Every per-mission counter and flag is reset before LoadMissionList builds the level.
    /// m_checkForWin turns on the goal check in LateUpdate.
    /// </summary>
    public void StartMission(MissionData missionData)
    {
        tutorialMode = false;

        m_crushedBridges = 0;
        m_soldiersKilled = 0;
        m_shrineCount = 0;
        m_scrollCount = 0;
        m_continueUsed = 0;
        m_infiltrationDistance = 0f;

        m_checkForWin = true;
        m_startEndSequence = false;
        m_endLoaded = false;
        m_missionEnded = false;

        m_offerContinue = true;

        PlayerMissionData.ResetGoldCount();

        PlayerMissionData.ResetHealth();

        CameraFollow.SetCameraActive(true);
        MusicManager.PlayInGameMusic();

        LoadMissionList(missionData);
    }

    /// <summary>
    /// Resumes a lost mission. Health is refilled and the ninja is moved to the nearest
    /// ContinueSpawn ahead of it, while counters, gold and placed sections are kept. Clearing
    /// m_missionEnded lets EndMission run again later.
    /// </summary>
    public void StartMissionFromContinue()
    {
        tutorialMode = false;
        m_continueUsed++;
        GRGooglePlayEvents.SubmitEvent("<retry-mission-event-id>", 1);
        m_offerContinue = false;

        m_missionEnded = false;

        PlayerMissionData.ResetHealth();

        ContinueSpawn contSpawn = FindContinueSpawn();
        CameraFollow.SetCameraActive(true);
        MusicManager.PlayInGameMusic();

        ninja.ResetNinjaFromContinue(contSpawn.transform.position);

        // Runs after the ninja has been moved, so enemies within 2.5 units of the new spot are
        // removed, not those near where it died.
        RemoveCloseEnemies(Ninja.NinjaPosition(), 2.5f);

        CameraFollow.ForceUpdate(true);

        m_gameManager.HideContinuePopup();
    }

    public static MissionData GetMissionData()
    {
        return instance.m_missionData;
    }

    /// <summary>
    /// Repeat calls return at once until a new start or a continue clears m_missionEnded. A loss
    /// while a continue is still on offer only shows the popup; NoContinue or
    /// StartMissionFromContinue settles the result later.
    /// </summary>
    public void EndMission(bool win)
    {
        if (m_missionEnded)
            return;

        m_missionEnded = true;
        MusicManager.StopMusic();

        if (tutorialMode)
        {
            TutorialManager.ResetTutorial();
        }
        else if (!win && m_offerContinue)
        {
            m_gameManager.ShowContinuePopup();
        }
        else
        {
            FinishEndMission(win);
        }
    }

    public static void NoContinue()
    {
        instance.FinishEndMission(false);
    }

    /// <summary>
    /// Adds the run's gold to the player's total, reports analytics and play events, and records
    /// endless high scores. It then plays the ending sound and hands over to GameManager's won or
    /// lost screen.
    /// </summary>
    private void FinishEndMission(bool win)
    {
        // Update player stats
        PlayerStats.PlayerGoldIncrement(PlayerMissionData.Gold);

        AnalyticsManager.MissionComplete(
            GameManager.missionIndex,
            m_missionData.missionType.ToString(),
            win,
            GetTravelDistance(),
            PlayerMissionData.Gold,
            m_soldiersKilled,
            GameManager.lockedMissionCount);

        bool newHighScore = false;

        GRGooglePlayEvents.SubmitEvent("<overall-kills-event-id>", (uint)m_soldiersKilled);

        if (GetTravelDistance() > 0)
        {
            GRGooglePlayEvents.SubmitEvent("<overall-meters-event-id>", (uint)GetTravelDistance());
        }

        if (m_missionData.missionType == MissionType.Endless)
        {
            GRGooglePlayEvents.SubmitEvent("<endless-mission-event-id>", 1);
        }
        else if (win)
        {
            GRGooglePlayEvents.SubmitEvent("<success-mission-event-id>", 1);
        }
        else
        {
            GRGooglePlayEvents.SubmitEvent("<failed-mission-event-id>", 1);
        }

        if (m_missionData.missionType == MissionType.Endless)
        {
            // Compares against the stored score before EndlessHighScoreSubmit is called. For
            // example, a stored 500 and a travel of 620 set newHighScore.
            if (GetTravelDistance() > PlayerStats.EndlessHighScore)
            {
                // New endless high score
                newHighScore = true;
            }
            
            int highScore = GetTravelDistance();
            PlayerStats.EndlessHighScoreSubmit(highScore);
            SocialManager.ReportHighScore("<score-leaderboard-id>", highScore);
        }
            
        // LateUpdate has no Endless case. On a loss, a new high score plays the win fanfare
        // instead of the lost sound.
        if (!win)
        {

            if (newHighScore)
            {
                SoundEffects.PlaySoundFX(SoundEffects.soundList.winFanfare);
            }
            else
            {
                SoundEffects.PlayNinjaLost();
            }

            m_gameManager.GameOverLost(newHighScore);
        }
        else
        {
            SoundEffects.PlaySoundFX(SoundEffects.soundList.winFanfare);
            m_gameManager.GameOverWon();
        }
    }

    /// <summary>
    /// Order matters here. The pools must be loaded before any section is picked, and for
    /// Infiltration the goal distance is simulated before the real sections are placed.
    /// </summary>
    private void LoadMissionList(MissionData missionData)
    {
        int generatedItemCount = 4; // The number of items to generate at the start

        int randomSeed = Random.Range(System.Int32.MinValue, System.Int32.MaxValue);
        InitRandom(randomSeed);

        // Set current mission
        m_missionData = missionData;

        // Very easy missions draw only from the very easy pools; the difficulty roll is still
        // drawn but does not affect the choice.
        useVeryEasy = m_missionData.missionDifficulty == MissionDifficulty.VeryEasy;

        LoadSectionBytes();

        // Reset special section counts
        m_currentMissionSectionCount = 0;
        // Next has an exclusive upper bound. With goalRandomMin 3 and goalRandomMax 6, the first
        // special section is due after 3 to 5 sections.
        m_nextMissionSectionCount = SeededRandom(m_missionData.goalRandomMin, m_missionData.goalRandomMax);

        // Reset Infiltration data
        ninja.gameObject.SetActive(true);
        DeSpawnAllObjects();
        ninja.ResetNinja();
        CameraFollow.ForceUpdate(true);

        // Initialize the ground data
        nextGroundPos = groundStartPoint.position;

        startSectionData = LoadSectionResource(startSection);
        winSectionData = LoadSectionResource(winSection);

        if (m_missionData.levelGroupEndSequence.levelList.Count > 0)
        {
            // The first end section is picked with the first seed, before the generator is
            // reseeded below.
            winSectionStartData =
                LoadSectionResource(m_missionData.levelGroupEndSequence.levelList[SeededRandom(0, m_missionData.levelGroupEndSequence.levelList.Count)]);
        }

        // Drawn from UnityEngine.Random, not seededRandom, and used to seed both the Infiltration
        // simulation below and the real placement after it. Each simulated section therefore
        // consumes the same draws (difficulty roll, then pool index) as the matching AddNewSection
        // call, so the predicted widths follow the sections actually placed.
        int restoreRandomSeed = Random.Range(System.Int32.MinValue, System.Int32.MaxValue);

        if (m_missionData.missionType == MissionType.Infiltration)
        {
            // Precalculate the end sequence width
            BSONObject end = SimpleBSON.Load(winSectionStartData);
            // Kept for AddNewSection, which starts the end sequence once the next section's start
            // x plus this width reaches the goal.
            m_endSequenceWidth = (float)end["width"].doubleValue;

            // Pre-calculate the infiltration distance goal
            InitRandom(restoreRandomSeed);
            m_infiltrationDistance = 0f;
            m_infiltrationDistance += SimulateAddNewSectionGetWidth(startSectionData);
            // For example, a start width of 20, four sections of 30 and an end width of 40 give
            // 180. With a goal of 250, the loop below adds simulated sections until the total is
            // at least 250.
            for (int i = 0; i < generatedItemCount; i++)
            {
                m_infiltrationDistance += SimulateAddNewSectionGetWidth();
            }
            m_infiltrationDistance += m_endSequenceWidth;

            // Keeps adding simulated sections until the total reaches the goal, as AddNewSection does.
            while (m_infiltrationDistance < m_missionData.goal)
            {
                m_infiltrationDistance += SimulateAddNewSectionGetWidth();
            }
        }
        else
        {
            m_endSequenceWidth = 0f;
        }

        // Pickup Gadget Setup
        SetNextMagnetDistance();
        SetNextSeekerDistance();

        // Restore random seed
        InitRandom(restoreRandomSeed);

        // Add starting sections
        AddNewSection(startSectionData);

        for (int i = 0; i < generatedItemCount; i++)
        {
            AddNewSection();
        }
    }

    /// <summary>
    /// Reads every level named in the mission's six level groups into byte arrays in list order.
    /// The pickers can then choose by random index without loading anything at play time.
    /// </summary>
    private void LoadSectionBytes()
    {
        // very easy
        sectionDataVeryEasy = new byte[m_missionData.levelGroupVeryEasy.levelList.Count][];
        for (int i = 0; i < m_missionData.levelGroupVeryEasy.levelList.Count; i++)
        {
            sectionDataVeryEasy[i] = LoadSectionResource(m_missionData.levelGroupVeryEasy.levelList[i]);
        }


        sectionDataEasy = new byte[m_missionData.levelGroupEasy.levelList.Count][];
        for (int i = 0; i < m_missionData.levelGroupEasy.levelList.Count; i++)
        {
            sectionDataEasy[i] = LoadSectionResource(m_missionData.levelGroupEasy.levelList[i]);
        }

        sectionDataMedium = new byte[m_missionData.levelGroupMedium.levelList.Count][];
        for (int i = 0; i < m_missionData.levelGroupMedium.levelList.Count; i++)
        {
            sectionDataMedium[i] = LoadSectionResource(m_missionData.levelGroupMedium.levelList[i]);
        }

        // very easy
        specialSectionDataVeryEasy = new byte[m_missionData.levelGroupMissionVeryEasy.levelList.Count][];
        for (int i = 0; i < m_missionData.levelGroupMissionVeryEasy.levelList.Count; i++)
        {
            specialSectionDataVeryEasy[i] = LoadSectionResource(m_missionData.levelGroupMissionVeryEasy.levelList[i]);
        }


        specialSectionDataEasy = new byte[m_missionData.levelGroupMissionEasy.levelList.Count][];
        for (int i = 0; i < m_missionData.levelGroupMissionEasy.levelList.Count; i++)
        {
            specialSectionDataEasy[i] = LoadSectionResource(m_missionData.levelGroupMissionEasy.levelList[i]);
        }

        specialSectionDataMedium = new byte[m_missionData.levelGroupMissionMedium.levelList.Count][];
        for (int i = 0; i < m_missionData.levelGroupMissionMedium.levelList.Count; i++)
        {
            specialSectionDataMedium[i] = LoadSectionResource(m_missionData.levelGroupMissionMedium.levelList[i]);
        }
    }

    /// <summary>
    /// Loads Resources/LevelData/&lt;name&gt; as a TextAsset. A name with no matching asset leaves
    /// sectionAsset null, and the .bytes access then throws.
    /// </summary>
    public static byte[] LoadSectionResource(string name)
    {
        TextAsset sectionAsset = Resources.Load("LevelData/" + name) as TextAsset;
        return sectionAsset.bytes;
    }

    /// <summary>
    /// The marker is returned to the pool and one new section is added. Once the end sequence has
    /// started, the two end sections are added a single time and nothing follows them.
    /// </summary>
    public static void SpawnNextSection(GameObject spawnGround)
    {
        TrashMan.despawn(spawnGround);

        if (m_startEndSequence)
        {
            if (!m_endLoaded)
            {
                AddNewSection(winSectionStartData);
                AddNewSection(winSectionData);
                m_endLoaded = true;
            }
        }
        else
        {
            AddNewSection();
        }
    }

    /// <summary>
    /// Repeats AddNewSection's random draws for one section without spawning anything and returns
    /// only its width. LoadMissionList calls it for Infiltration, where UseSpecialSections is
    /// false, so no special branch is needed.
    /// </summary>
    public static float SimulateAddNewSectionGetWidth(byte[] sectionBytes = null)
    {
        bool easy = true;

        // The roll is drawn even when sectionBytes is given, just as in AddNewSection, so both
        // consume the same number of draws.
        int picker = SeededRandom(0, 100);
        float chance = picker / 100.0f;

        if (chance < instance.m_missionData.difficultySlider)
        {
            easy = false;
        }

        BSONObject section;

        if (sectionBytes != null)
        {
            section = SimpleBSON.Load(sectionBytes);
        }
        else if (useVeryEasy)
        {
            section = SimpleBSON.Load(sectionDataVeryEasy[SeededRandom(0, sectionDataVeryEasy.Length)]);
        }
        else
        {
            section = SimpleBSON.Load(easy
                         ? sectionDataEasy[SeededRandom(0, sectionDataEasy.Length)]
                         : sectionDataMedium[SeededRandom(0, sectionDataMedium.Length)]);
        }

        return (float)section["width"].doubleValue;
    }

    /// <summary>
    /// Picks a section (fixed bytes, a special one or a normal one by difficulty) and spawns each
    /// of its items from the TrashMan pool at the current ground x. It then advances
    /// nextGroundPos.x by the section width and, for Infiltration, flags the end sequence once the
    /// goal comes within reach.
    /// </summary>
    public static void AddNewSection(byte[] sectionBytes = null)
    {
        bool specialSection = false;

        if (UseSpecialSections(instance.m_missionData.missionType))
        {
            // Every call counts toward the countdown, including calls with fixed bytes. With a
            // target of 4, the fourth call after a reset reaches 4, is marked special, draws a new
            // target and restarts at 0. Fixed sectionBytes still take precedence over the special
            // pick.
            m_currentMissionSectionCount++;

            if (m_currentMissionSectionCount >= m_nextMissionSectionCount)
            {
                // Reset for next special section
                m_nextMissionSectionCount = SeededRandom(instance.m_missionData.goalRandomMin, 
                                                         instance.m_missionData.goalRandomMax);
                m_currentMissionSectionCount = 0;
                specialSection = true;
            }
        }

        bool easy = true;

        int picker = SeededRandom(0, 100);
        float chance = picker / 100.0f;

        // picker runs from 0 to 99, so with difficultySlider 0.3 the picks 0 to 29 choose medium,
        // about 30 in 100.
        if (chance < instance.m_missionData.difficultySlider)
        {
            easy = false;
        }

        BSONObject section;

        if (sectionBytes != null)
        {
            section = SimpleBSON.Load(sectionBytes);
        }
        else if (specialSection)
        {
            if (useVeryEasy)
            {
                section = SimpleBSON.Load(specialSectionDataVeryEasy[SeededRandom(0, specialSectionDataVeryEasy.Length)]);
            }
            else
            {
                section = SimpleBSON.Load(easy
                             ? specialSectionDataEasy[SeededRandom(0, specialSectionDataEasy.Length)]
                             : specialSectionDataMedium[SeededRandom(0, specialSectionDataMedium.Length)]);
            }
        }
        else if (useVeryEasy)
        {
// very easy
            section = SimpleBSON.Load(sectionDataVeryEasy[SeededRandom(0, sectionDataVeryEasy.Length)]);
        }
        else
        {
            section = SimpleBSON.Load(easy
                         ? sectionDataEasy[SeededRandom(0, sectionDataEasy.Length)]
                         : sectionDataMedium[SeededRandom(0, sectionDataMedium.Length)]);
        }

        // A section stores its width, its item count under "length", and one entry per item keyed
        // "0", "1" and so on, each naming a prefab.
        float w = (float)section["width"].doubleValue;
        int l = (int)section["length"];

        // load resources here
        Vector2 gpos = new Vector2(nextGroundPos.x, -1f);
        List<LevelItem> createdItems = new List<LevelItem>();

        for (int i = 0; i < l; i++)
        {
            BSONValue item = section[i.ToString()];
            string objName = item["prefab"].stringValue;
            GameObject newObj = TrashMan.spawn(objName, new Vector3(), new Quaternion());

            LevelItem li = newObj.GetComponent<LevelItem>();

            if (li != null)
            {
                li.Load(item, gpos);
                createdItems.Add(li);
            }
        }
        
        nextGroundPos.x += w;

        // For example, with a goal of 300 and an end width of 40, once nextGroundPos.x reaches 260
        // the next SpawnNextSection adds the end sections instead of a normal one.
        if (instance.m_missionData.missionType == MissionType.Infiltration &&
            nextGroundPos.x + m_endSequenceWidth >= instance.m_missionData.goal)
        {
            m_startEndSequence = true;
        }

        // OnSpawn runs only after every item of the section is loaded, so each item receives the
        // complete list of its section's items.
        for (int i = 0; i < createdItems.Count; i++)
        {
            createdItems[i].OnSpawn(createdItems);
        }
    }

    /// <summary>
    /// Clears every GameObject whose layer is in m_cleanUpMask. The first pass only calls
    /// DeParentChildren on LevelItems. The second pass, over a freshly fetched list, despawns
    /// LevelItems through LevelItem.Despawn and any other matching object directly through
    /// TrashMan.
    /// </summary>
    public void DeSpawnAllObjects()
    {
        GameObject[] objs = FindObjectsOfType(typeof(GameObject)) as GameObject[];

        for (int i = objs.Length - 1; i >= 0; i--)
        {
            // Shifting 1 by the layer index gives that layer's mask bit; for example, layer 9 is
            // bit 512, and the object matches when that bit is set in the mask.
            if (((1 << objs[i].layer) & m_cleanUpMask.value) != 0)
            {
                LevelItem li = objs[i].GetComponent<LevelItem>();

                if (li != null)
                {
                    li.DeParentChildren();
                }
            }
        }

        objs = FindObjectsOfType(typeof(GameObject)) as GameObject[];

        for (int i = objs.Length - 1; i >= 0; i--)
        {
            if (((1 << objs[i].layer) & m_cleanUpMask.value) != 0)
            {
                LevelItem li = objs[i].GetComponent<LevelItem>();

                if (li != null)
                {
                    LevelItem.Despawn(li);
                }
                else
                {
                    TrashMan.despawn(objs[i]);
                }
            }
        }
    }

    /// <summary>
    /// Returns the ContinueSpawn nearest the ninja among those at or ahead of its x. Spawns behind
    /// the ninja are never chosen, and null comes back when none qualifies.
    /// </summary>
    private ContinueSpawn FindContinueSpawn()
    {
        // Objects I need to check: ContinueSpawn
        ContinueSpawn[] conts = FindObjectsOfType(typeof(ContinueSpawn)) as ContinueSpawn[];

        ContinueSpawn continueSpawn = null;
        float distMin = float.MaxValue;
        var ninjaPos = Ninja.NinjaPosition();

        for (int i = conts.Length - 1; i >= 0; i--)
        {
            if (conts[i].transform.position.x >= ninjaPos.x)
            {
                if (continueSpawn == null)
                {
                    continueSpawn = conts[i];
                    distMin = Vector3.Distance(ninjaPos, continueSpawn.transform.position);
                }
                else
                {
                    float dist = Vector3.Distance(ninjaPos, conts[i].transform.position);

                    if (dist < distMin)
                    {
                        continueSpawn = conts[i];
                        distMin = dist;
                    }
                }
            }
        }

        return continueSpawn;
    }

    /// <summary>
    /// Despawns every LevelItem on an enemy layer that lies strictly within radius of the given
    /// position.
    /// </summary>
    private void RemoveCloseEnemies(Vector3 ninjaPosition, float radius)
    {
        LevelItem[] levelItems = FindObjectsOfType(typeof(LevelItem)) as LevelItem[];

        for (int i = levelItems.Length - 1; i >= 0; i--)
        {
            if ((1 << levelItems[i].gameObject.layer & (int)m_enemyMask) != 0)
            {
                float d = Vector3.Distance(levelItems[i].transform.position, ninjaPosition);

                if (d < radius)
                {
                    LevelItem.Despawn(levelItems[i]);
                }
            }
        }
    }

    /// <summary>
    /// While m_checkForWin is on, compares the counter for the mission's type with its goal each
    /// frame. The flag is cleared before EndMission so the win is reported once. Infiltration asks
    /// Ninja.DidWin instead.
    /// </summary>
    private void LateUpdate()
    {
        if (m_checkForWin)
        {
            switch (m_missionData.missionType)
            {
                case MissionType.Espionage:
                    if (m_scrollCount >= m_missionData.goal)
                    {
                        m_checkForWin = false;
                        EndMission(true);
                    }

                    break;
                case MissionType.Sabotage:
                    if (m_crushedBridges >= m_missionData.goal)
                    {
                        m_checkForWin = false;
                        EndMission(true);
                    }

                    break;
                case MissionType.Infiltration:
                    if (Ninja.DidWin())
                    {
                        m_checkForWin = false;
                        EndMission(true);
                    }

                    break;
                case MissionType.Assassination:
                    if (m_soldiersKilled >= m_missionData.goal)
                    {
                        m_checkForWin = false;
                        EndMission(true);
                    }

                    break;
                case MissionType.Wandering:
                    if (m_shrineCount >= m_missionData.goal)
                    {
                        m_checkForWin = false;
                        EndMission(true);
                    }

                    break;
            }
        }
    }

    /// <summary>
    /// Maps the mission type to a localized title key; an unlisted type returns an empty string.
    /// </summary>
    public static string GetMissionTitle(MissionData missionData)
    {
        string title = string.Empty;

        switch (missionData.missionType)
        {
            case MissionType.Espionage:
                title = Language.Get("MISSION_ESPIONAGE_TITLE");
                break;
            case MissionType.Sabotage:
                title = Language.Get("MISSION_SABOTAGE_TITLE");
                break;
            case MissionType.Infiltration:
                title = Language.Get("MISSION_INFILTRATION_TITLE");
                break;
            case MissionType.Assassination:
                title = Language.Get("MISSION_ASSASSINATION_TITLE");
                break;
            case MissionType.Wandering:
                title = Language.Get("MISSION_WANDERING_TITLE");
                break;
            case MissionType.Endless:
                title = Language.Get("GAME_TITLE");
                break;
        }

        return title;
    }

    /// <summary>
    /// Fills the localized text with the goal. Infiltration shows the goal times 10, the same
    /// factor GetInfiltrationDistance uses. Endless has no case and gets an empty string.
    /// </summary>
    public static string GetMissionDesc(MissionData missionData)
    {
        string desc = string.Empty;

        switch (missionData.missionType)
        {
            case MissionType.Espionage:
                desc = string.Format(Language.Get("MISSION_ESPIONAGE_DESC"), missionData.goal);
                break;
            case MissionType.Sabotage:
                desc = string.Format(Language.Get("MISSION_SABOTAGE_DESC"), missionData.goal);
                break;
            case MissionType.Infiltration:
                desc = string.Format(Language.Get("MISSION_INFILTRATION_DESC"), missionData.goal * 10);
                break;
            case MissionType.Assassination:
                desc = string.Format(Language.Get("MISSION_ASSASSINATION_DESC"), missionData.goal);
                break;
            case MissionType.Wandering:
                desc = string.Format(Language.Get("MISSION_WANDERING_DESC"), missionData.goal);
                break;
        }

        return desc;
    }

    private static bool UseSpecialSections(MissionType missionType)
    {
        return !(missionType == MissionType.Infiltration || missionType == MissionType.Endless);
    }

    public static void EndLevel()
    {
        instance.DeSpawnAllObjects();
        instance.ninja.FreezeNinja();
    }

    /// <summary>
    /// Returns true once travel reaches the scheduled distance and schedules the next one in the
    /// same call, so each threshold yields a single true.
    /// </summary>
    public static bool PlaceMagnetPickup()
    {
        if (GetTravelDistance() >= NextMagnetDistance)
        {
            SetNextMagnetDistance();
            return true;
        }

        return false;
    }

    /// <summary>
    /// The next magnet is due at the current travel plus a random gap from the upgrade's range. For
    /// example, a travel of 300 with a range of 100 to 200 gives 400 to 500. In tutorial mode the
    /// gap is set to 9999999.
    /// </summary>
    private static void SetNextMagnetDistance()
    {
        float magDist = Random.Range(PlayerStats.PickupMagnetUpgradableItem().minFreqDist, PlayerStats.PickupMagnetUpgradableItem().maxFreqDist);

        if (tutorialMode)
            magDist = 9999999f;

        NextMagnetDistance = GetTravelDistance() + magDist;
    }

    public static bool PlaceSeekerPickup()
    {
        if (GetTravelDistance() >= NextSeekerDistance)
        {
            SetNextSeekerDistance();
            return true;
        }

        return false;
    }

    private static void SetNextSeekerDistance()
    {
        float seekerDist = Random.Range(PlayerStats.PickupSeekerUpgradableItem().minFreqDist, PlayerStats.PickupSeekerUpgradableItem().maxFreqDist);

        if (tutorialMode)
            seekerDist = 9999999f;

        NextSeekerDistance = GetTravelDistance() + seekerDist;
    }

    private static void InitRandom(int seed)
    {
        seededRandom = new System.Random(seed);
    }

    /// <summary>
    /// max is exclusive, so SeededRandom(0, n) always yields an index from 0 to n-1.
    /// </summary>
    private static int SeededRandom(int min, int max)
    {
        return seededRandom.Next(min, max);
    }

    public static int GetTravelDistance()
    {
        return Ninja.Distance();
    }

    /// <summary>
    /// Compares travel with ten times the predicted run length and scales the ratio to the goal,
    /// capped at the goal. For example, an InfiltrationDistance of 250 gives 2500; a travel of 1250
    /// is 0.5, so a goal of 100 reads 50.
    /// </summary>
    public static int GetInfiltrationDistance(float goal)
    {
        float percent = GetTravelDistance() / (InfiltrationDistance * 10f);
        int n = (int)(percent * goal);

        if (n > (int)goal)
        {
            n = (int)goal;
        }

        return n;
    }
}
