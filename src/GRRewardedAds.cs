using System;
using ChartboostSDK;

/// <summary>
/// Rewarded videos through Chartboost: one is kept cached, and a shown video reports through the
/// caller's callback whether it was watched to the end.
/// </summary>
public static class GRRewardedAds
{
	private static readonly CBLocation k_location = CBLocation.Default;

	private static Action<bool, bool> m_callback;
	private static bool m_completed;

	/// <summary>
	/// Safe to call again: the handlers are never added twice.
	/// </summary>
	public static void Initialize()
	{
		Chartboost.didCompleteRewardedVideo -= OnCompleted;
		Chartboost.didCompleteRewardedVideo += OnCompleted;
		Chartboost.didDismissRewardedVideo -= OnDismissed;
		Chartboost.didDismissRewardedVideo += OnDismissed;
		Chartboost.didFailToLoadRewardedVideo -= OnFailed;
		Chartboost.didFailToLoadRewardedVideo += OnFailed;

		Chartboost.cacheRewardedVideo(k_location);
	}

	public static bool videoAvailable
	{
		get { return Chartboost.hasRewardedVideo(k_location); }
	}

	/// <summary>
	/// The callback gets (success, loaded): success when the video was watched to the end, loaded
	/// when there was a video to show. Without one a new video is cached for next time.
	/// </summary>
	public static void ShowVideoAd(Action<bool, bool> callback)
	{
		m_callback = callback;
		m_completed = false;

		if (videoAvailable)
		{
			Chartboost.showRewardedVideo(k_location);
		}
		else
		{
			Chartboost.cacheRewardedVideo(k_location);
			Finish(false, false);
		}
	}

	private static void OnCompleted(CBLocation location, int reward)
	{
		m_completed = true;
	}

	private static void OnDismissed(CBLocation location)
	{
		Chartboost.cacheRewardedVideo(k_location);
		Finish(m_completed, true);
	}

	private static void OnFailed(CBLocation location, CBImpressionError error)
	{
		Finish(false, false);
	}

	private static void Finish(bool success, bool loaded)
	{
		Action<bool, bool> callback = m_callback;
		m_callback = null;
		if (callback != null)
		{
			callback(success, loaded);
		}
	}
}
