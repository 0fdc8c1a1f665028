using System;
using UnityEngine;
using System.Collections.Generic;

public class MissionList : ScriptableObject {
    public List<MissionData> missions;

    public int GetMissionAtIndex(int index) {
        int localIndex = index;

        while (localIndex >= missions.Count) {
            localIndex = GetModIndex(localIndex);
        }

        return localIndex;
    }

    private int GetModIndex(int index) {
        int localIndex = index;

        if (localIndex >= missions.Count) {
            localIndex %= missions.Count;
            if (missions.Count > 200) {
                localIndex += 200;
            }
        }

        return localIndex;
    }
}
