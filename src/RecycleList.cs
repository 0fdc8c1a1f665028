/*
 * Unity asset type holding only a list of RecycleData entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class RecycleList : ScriptableObject
{
    public List<RecycleData> recycleList;
}
