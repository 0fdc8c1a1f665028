// Stand-in for the outside service Chartboost (ads): a cached ad is shown at once; a rewarded video shown completes.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
	public enum CBImpressionError
	{
		Internal,
		NoAdFound,
	}

	/// <summary>
	/// A named place in the game where an ad is shown.
	/// </summary>
	public sealed class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation("Default");
		public static readonly CBLocation Startup = new CBLocation("Startup");
		public static readonly CBLocation MainMenu = new CBLocation("Main Menu");
		public static readonly CBLocation GameScreen = new CBLocation("Game Screen");
		public static readonly CBLocation LevelComplete = new CBLocation("Level Complete");
		public static readonly CBLocation GameOver = new CBLocation("Game Over");
		public static readonly CBLocation Pause = new CBLocation("Pause");

		private string m_name;

		/// <summary>
		/// The constructor is private, so only these named locations exist here, while the
		/// Chartboost SDK defines more and can also make a location from any name.
		/// </summary>
		private CBLocation(string name)
		{
			m_name = name;
		}

		public override string ToString()
		{
			return m_name;
		}
	}

	/// <summary>
	/// Every call answers at once through the events: caching always succeeds, showing uses up the cached ad.
	/// </summary>
	public static class Chartboost
	{
		public static event Action<CBLocation> didCacheRewardedVideo;
		public static event Action<CBLocation, int> didCompleteRewardedVideo;
		public static event Action<CBLocation> didDismissRewardedVideo;
		public static event Action<CBLocation, CBImpressionError> didFailToLoadRewardedVideo;
		public static event Action<CBLocation> didCacheInterstitial;
		public static event Action<CBLocation> didDismissInterstitial;
		public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;

		private static HashSet<CBLocation> m_rewardedVideos = new HashSet<CBLocation>();
		private static HashSet<CBLocation> m_interstitials = new HashSet<CBLocation>();

		public static void cacheRewardedVideo(CBLocation location)
		{
			m_rewardedVideos.Add(location);
			didCacheRewardedVideo?.Invoke(location);
		}

		public static bool hasRewardedVideo(CBLocation location)
		{
			return m_rewardedVideos.Contains(location);
		}

		public static void showRewardedVideo(CBLocation location)
		{
			if (!m_rewardedVideos.Remove(location))
			{
				didFailToLoadRewardedVideo?.Invoke(location, CBImpressionError.NoAdFound);
				return;
			}
			Debug.Log("Chartboost shows a rewarded video at " + location);
			// The reward is always 1 here, while the Chartboost SDK passes the reward amount set
			// for the location.
			didCompleteRewardedVideo?.Invoke(location, 1);
			didDismissRewardedVideo?.Invoke(location);
		}

		public static void cacheInterstitial(CBLocation location)
		{
			m_interstitials.Add(location);
			didCacheInterstitial?.Invoke(location);
		}

		public static bool hasInterstitial(CBLocation location)
		{
			return m_interstitials.Contains(location);
		}

		public static void showInterstitial(CBLocation location)
		{
			if (!m_interstitials.Remove(location))
			{
				didFailToLoadInterstitial?.Invoke(location, CBImpressionError.NoAdFound);
				return;
			}
			Debug.Log("Chartboost shows an interstitial at " + location);
			didDismissInterstitial?.Invoke(location);
		}
	}
}
