using ChartboostSDK;

/// <summary>
/// Full-screen Chartboost ads shown on every n-th return to the menu.
/// </summary>
public static class GRInterstitialAds
{
	private static readonly CBLocation k_location = CBLocation.MainMenu;

	private static int m_frequency = 1;
	private static int m_returnCount;

	/// <summary>
	/// An ad is shown on every frequency-th return. Safe to call again: the handler is never added
	/// twice.
	/// </summary>
	public static void Initialize(int frequency)
	{
		m_frequency = frequency;
		m_returnCount = 0;

		Chartboost.didDismissInterstitial -= OnDismissed;
		Chartboost.didDismissInterstitial += OnDismissed;

		Chartboost.cacheInterstitial(k_location);
	}

	/// <summary>
	/// Counts a return to the menu; showNow shows an ad whatever the count.
	/// </summary>
	public static void ReturnToMenu(bool showNow)
	{
		m_returnCount++;
		if (showNow || m_returnCount % m_frequency == 0)
		{
			if (Chartboost.hasInterstitial(k_location))
			{
				Chartboost.showInterstitial(k_location);
			}
			else
			{
				Chartboost.cacheInterstitial(k_location);
			}
		}
	}

	private static void OnDismissed(CBLocation location)
	{
		Chartboost.cacheInterstitial(k_location);
	}
}
