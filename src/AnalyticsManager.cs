using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine.Analytics;

/// <summary>
/// Game events sent to the engine's Analytics.
/// </summary>
public static class AnalyticsManager
{
	/// <summary>
	/// Sends queued events now instead of at the next batch.
	/// </summary>
	public static void ForceDelivery()
	{
		Analytics.FlushEvents();
	}

	public static void MissionComplete(int missionIndex, string missionType, bool win, int distance, int gold, int kills, int lockedMissions)
	{
		Analytics.CustomEvent("MissionComplete", new Dictionary<string, object>
		{
			{ "missionIndex", missionIndex },
			{ "missionType", missionType },
			{ "win", win },
			{ "distance", distance },
			{ "gold", gold },
			{ "kills", kills },
			{ "lockedMissions", lockedMissions },
		});
	}

	public static void ChestOpened(CHEST_REWARD reward, int shurikenId, int gemCost)
	{
		Analytics.CustomEvent("ChestOpened", new Dictionary<string, object>
		{
			{ "reward", reward.ToString() },
			{ "shurikenId", shurikenId },
			{ "gemCost", gemCost },
		});
	}

	/// <summary>
	/// The store price is a display text such as "$0.99"; only its digits and point are kept.
	/// </summary>
	public static void GemsPurchased(string price, string productId, string currencyCode, string receipt, string signature, string orderId)
	{
		StringBuilder amountText = new StringBuilder();
		foreach (char c in price ?? string.Empty)
		{
			if (char.IsDigit(c) || c == '.')
			{
				amountText.Append(c);
			}
		}
		decimal amount;
		decimal.TryParse(amountText.ToString(), NumberStyles.Number, CultureInfo.InvariantCulture, out amount);

		Analytics.Transaction(productId, amount, currencyCode, receipt, signature);
		Analytics.CustomEvent("GemsPurchased", new Dictionary<string, object>
		{
			{ "productId", productId },
			{ "orderId", orderId },
		});
	}

	public static void UpgradeEvent(string upgrade)
	{
		Analytics.CustomEvent("Upgrade", new Dictionary<string, object>
		{
			{ "upgrade", upgrade },
		});
	}

	public static void MissionUnlockedWithVideoAdEvent()
	{
		Analytics.CustomEvent("MissionUnlockedWithVideoAd");
	}
}
