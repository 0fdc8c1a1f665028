/*
 * Serializable pool settings: a prefab with its starting and allocation counts.
 */
using UnityEngine;

[System.Serializable]
public struct RecycleData
{
    public GameObject prefab;
    public int startCount;
    public int allocateCount;
}
