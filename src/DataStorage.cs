/*
 * Keeps one storage object alive across scenes and uses it to load the save file, the version
 * flags, player stats and a few cached settings. Initialize must run first. It creates the object,
 * compares the stored version string with the current one, and then has PlayerStats read from the
 * same file. The setters below change only the cached statics, and nothing is written until Save.
 * The object calls Save itself whenever the app is paused or quits; Save writes player stats, then
 * the settings, and then flushes the file.
 */
using UnityEngine;

public class DataStorage : MonoBehaviour 
{
	public const string saveFileName="NINJAFILE";
    public const string applicationVersionKey = "applicationVersion";
    private const string SOUND_ON_KEY = "SoundOnKey";
    private const string MUSIC_ON_KEY = "MusicOnKey";

    private const string TUTORIAL_PLAYED_KEY = "TutorialPlayedKey";
    private const string HAS_PEG_LEG_KEY = "PegLegKey";
    private const string JUMP_CONTROL_KEY = "jumpControlKey";
    /// <summary>
    /// Shared with PlayerStats; null until Initialize runs.
    /// </summary>
    protected static ObfuscatedFile _saveFile;
    protected static DataStorage _instance;

    public static bool firstLaunch { get; protected set; }
    public static bool newVersion { get; protected set; }

    public static bool initialized { get { return _instance != null; } }

    // cached settings
    public static bool soundSetting { get; protected set; }
    public static bool musicSetting { get; protected set; }
    public static bool tutorialPlayed { get; protected set; }
    public static bool hasPegLeg { get; protected set; }
    public static int jumpControlSetting { get; protected set; }

    public static void Initialize()
    {
        // make sure we only initialize the storage once
        if (_instance != null)
            return;

        // create a GameObject to house the service instance
        // and keep it alive across scenes
        var go = new GameObject("DataStorage");
        _instance = go.AddComponent<DataStorage>();
        DontDestroyOnLoad(go);

        _saveFile = new ObfuscatedFile(saveFileName);

        // check for first launch
        string savedVersion = _saveFile.GetString(applicationVersionKey, string.Empty);
        // An empty stored version means the key was never written, so this counts as a first
        // launch and as a new version. Any other stored value that differs from the current
        // version string sets only newVersion, which otherwise keeps its default of false.
        DataStorage.firstLaunch = false;
        if (savedVersion == string.Empty)
        {
            DataStorage.firstLaunch = true;
            DataStorage.newVersion = true;
        }
        else if (savedVersion != "1.0.3")
        {
            DataStorage.newVersion = true;
        }

        // set/update application version
        _saveFile.SetString(applicationVersionKey, "1.0.3");

        // init player stats
        PlayerStats.Init(_saveFile);
        
        // load our settings
        soundSetting = _saveFile.GetBool(SOUND_ON_KEY, true);
        musicSetting = _saveFile.GetBool(MUSIC_ON_KEY, true);
        tutorialPlayed = _saveFile.GetBool(TUTORIAL_PLAYED_KEY, false);
        hasPegLeg = _saveFile.GetBool(HAS_PEG_LEG_KEY, false);
        jumpControlSetting = _saveFile.GetInt(JUMP_CONTROL_KEY, 0);
    }
    
    public static void Save()
    {
        // save profile
        PlayerStats.Save(_saveFile);
        
        // save our settings
        _saveFile.SetBool(SOUND_ON_KEY, soundSetting);
        _saveFile.SetBool(MUSIC_ON_KEY, musicSetting);
        _saveFile.SetBool(TUTORIAL_PLAYED_KEY, tutorialPlayed);
        _saveFile.SetBool(HAS_PEG_LEG_KEY, hasPegLeg);
        _saveFile.SetInt(JUMP_CONTROL_KEY, jumpControlSetting);

        // save the savefile contents
        _saveFile.Save();
    }

    
    /// <summary>
    /// Changes only the cached value, which reaches the file on the next Save.
    /// </summary>
    public static void SetTutorialPlayed()
    {
        tutorialPlayed = true;
    }

    public static void SetPegLeg()
    {
        hasPegLeg = true;
    }

    public static bool HasPegLeg()
    {
        return hasPegLeg;
    }

    public static void SetJumpControl(int control)
    {
        jumpControlSetting = control;
    }

    void OnApplicationPause(bool paused)
    {
        // Only the switch into pause saves; resuming does nothing.
        if (paused)
        {
            // we are leaving the game.  lets save stuff
            Save();
        }
    }

    void OnApplicationQuit()
    {
        // we are quitting the game.  lets save stuff
        Save();
    }
}
