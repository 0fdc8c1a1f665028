/*
 * Loads the shuriken list asset once through Initialize, on a new singleton object, and keeps its
 * unlocked flags and the selected shuriken in step with PlayerStats. Initialize has to run after
 * PlayerStats.Init, because loading reads the saved current shuriken and unlock list. Lookups scan
 * the list by id. Unlocking sets the flag in the loaded list and also records the id in the save
 * data.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShurikenManager : MonoBehaviour
{
    private static ShurikenManager instance;
    private static ShurikenList s_shurikenList;
    private static ShurikenData s_currentShuriken;

    public static ShurikenList shurikenList
    {
        get { return s_shurikenList; }
    }

    public static void Initialize ()
    {	
		// Later calls do nothing, so the asset is loaded and the flags are reset only once.
		if(instance ==null)
        {
			GameObject go = new GameObject("ShurikenManager");
			instance = go.AddComponent<ShurikenManager>();
			instance.LoadShurikenData();
		}
    }

    private void LoadShurikenData()
    {
        s_shurikenList = Resources.Load<ShurikenList>("Shuriken/_ShurikenList");
        // Clears unlocked flags on the loaded asset, because in-memory asset edits can linger.
        // Unlock state then comes only from PlayerStats. ShurikenData is a struct, so each edited
        // copy is written back.
        for( int i=0; i < s_shurikenList.shurikens.Count; ++i)
        {
            ShurikenData data = s_shurikenList.shurikens[i];
            data.unlocked = false;
            s_shurikenList.shurikens[i] = data;
        }

        // An unknown saved id falls back to the first list entry. Its id is then written back, so
        // the save matches the selection.
        SetCurrentShuriken(GetShuriken(PlayerStats.CurrentShuriken));

        // If the list has an entry with id 0, that entry is unlocked on every load and added to
        // the saved unlock list.
        UnlockNewShuriken(0);
        
        List<int> unlockedShurikens = PlayerStats.GetUnlockedShurikens();
        // Reapplies each saved id to the freshly cleared flags.
        for( int i=0; i < unlockedShurikens.Count; ++i )
        {
            UnlockNewShuriken(unlockedShurikens[i]);
        }
    }

    /// <summary>
    /// ShurikenData is a struct, so this stores a copy; later flag changes in the list do not reach
    /// it.
    /// </summary>
    public static void SetCurrentShuriken(ShurikenData shurikenData)
    {
        s_currentShuriken = shurikenData;
        PlayerStats.CurrentShuriken = s_currentShuriken.id;
    }

    public static ShurikenData GetShuriken()
    {
        return s_currentShuriken;
    }

    /// <summary>
    /// Returns the first entry with a matching id, or the first entry in the list when none
    /// matches.
    /// </summary>
    public static ShurikenData GetShuriken(int id)
    {
        for (int i = 0; i < s_shurikenList.shurikens.Count; ++i)
        {
            if (s_shurikenList.shurikens[i].id == id)
            {
                return s_shurikenList.shurikens[i];
            }
        }

        return s_shurikenList.shurikens[0];
    }

    /// <summary>
    /// Picks one of the shurikens that are still locked. It returns -1 when all are unlocked.
    /// </summary>
    public static int GetRandomShurikenID()
    {
        List<ShurikenData> lockedShurikens = new List<ShurikenData>();
        for (int i = 0; i < s_shurikenList.shurikens.Count; ++i)
        {
            if( !s_shurikenList.shurikens[i].unlocked )
            {
                lockedShurikens.Add(s_shurikenList.shurikens[i]);
            }
        }

        if( lockedShurikens.Count <= 0 )
        {
            return (-1);
        }
        // The integer Random.Range excludes its upper bound. With locked ids 3 and 7 it picks
        // index 0 or 1, returning 3 or 7.
        int random = Random.Range(0, lockedShurikens.Count);
        return (lockedShurikens[random].id);
    }

    /// <summary>
    /// An id not in the list changes nothing and is not recorded in PlayerStats.
    /// </summary>
    public static void UnlockNewShuriken(int id)
    {
        for( int i=0; i < s_shurikenList.shurikens.Count; ++i )
        {
            if( s_shurikenList.shurikens[i].id == id )
            {
                ShurikenData shurikenData = s_shurikenList.shurikens[i];
                shurikenData.unlocked = true;
                s_shurikenList.shurikens[i] = shurikenData;

                PlayerStats.UnlockNewShuriken(id);
                return;
            }
        }
    }
}
