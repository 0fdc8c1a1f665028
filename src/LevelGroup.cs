/*
 * ScriptableObject asset that stores a serialized list of level strings.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelGroup : ScriptableObject {
    public List<string> levelList;
}
