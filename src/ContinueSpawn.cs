using UnityEngine;

/// <summary>
/// Marker placed in level sections: a continued run resumes at the nearest one ahead of the ninja
/// (LevelManager.StartMissionFromContinue).
/// </summary>
public class ContinueSpawn : LevelItem
{
}
