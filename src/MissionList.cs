/*
 * Wraps an index into the missions range by modulo, so 23 with 10 missions gives 3; with over 200
 * missions, wrapped results start at 200, so 350 with 300 missions gives 250.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class MissionList : ScriptableObject {
    public List<MissionData> missions;

    public int GetMissionAtIndex(int index) {
        while (index >= missions.Count) {
            index = GetModIndex(index);
        }

        return index;
    }

    private int GetModIndex(int index) {
        if (index >= missions.Count) {
            index %= missions.Count;
            if (missions.Count > 200) {
                index += 200;
            }
        }

        return index;
    }
}
