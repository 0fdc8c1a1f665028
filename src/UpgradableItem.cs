using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Upgrade data asset: the price of each level and, for pickups, spawn distances and durations.
/// </summary>
public class UpgradableItem : ScriptableObject
{
	/// <summary>
	/// Price of reaching level i + 1 from level i; the count is the max level. For ExperienceLevels
	/// it holds the XP each level starts at.
	/// </summary>
	public List<int> upgradePrices;
	public float minFreqDist;
	public float maxFreqDist;
	public float defaultSeconds;
	public float multiplierSeconds;
}
