using UnityEngine;

/// <summary>
/// Fixed game tables.
/// </summary>
public static class GameData
{
	/// <summary>
	/// Each CHEST_REWARD value is equally likely.
	/// </summary>
	public static CHEST_REWARD GetChestReward()
	{
		int count = System.Enum.GetValues(typeof(CHEST_REWARD)).Length;
		return (CHEST_REWARD)Random.Range(0, count);
	}
}
