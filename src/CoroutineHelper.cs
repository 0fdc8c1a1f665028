/*
 * Runs coroutines for callers that have no MonoBehaviour of their own. It does this through one
 * hidden helper object, created on first use, that persists across scene loads and is created
 * again if destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CoroutineHelper : MonoBehaviour
{
    protected static CoroutineHelper instance;

    public static Coroutine ExecuteCoroutine(IEnumerator routine)
    {
        if (instance == null)
        {
            Create();
        }

        return instance.StartCoroutine(routine);
    }

    protected static void Create()
    {
        if (instance != null)
        {
            return;
        }

        GameObject obj = new GameObject("_coroutineHelper");
        instance = obj.AddComponent<CoroutineHelper>();
        DontDestroyOnLoad(obj);
    }

    void OnDestroy()
    {
        if (instance != this)
        {
            return;
        }

        // Only the current helper clears the static reference, and clearing it makes the next
        // ExecuteCoroutine build a new helper.
        instance = null;
    }
}
