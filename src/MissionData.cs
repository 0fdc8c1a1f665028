using UnityEngine;

/// <summary>
/// Serializable so Unity can store it in inspector fields. Being a struct, it is copied on
/// assignment, so edits to a copy never reach the original.
/// </summary>
[System.Serializable]
public struct MissionData
{
	// Title key
	public string titleKey;

	// Mission type
	public MissionType missionType;
	
	// Amount of experience to spawn
	public float experience;

	// Mission difficulty
	public MissionDifficulty missionDifficulty;
	public float difficultySlider;

	// Level Groups
	public LevelGroup levelGroupVeryEasy;
	public LevelGroup levelGroupEasy;
	public LevelGroup levelGroupMedium;
	public LevelGroup levelGroupMissionVeryEasy;
	public LevelGroup levelGroupMissionEasy;
	public LevelGroup levelGroupMissionMedium;
	public LevelGroup levelGroupEndSequence;

	// The goal met in order to win mission
	public int goal;
	public int goalRandomMin;
	public int goalRandomMax;

	/// <summary>
	/// Given in minutes.
	/// </summary>
	public float unlockTimeMinutes;
}
