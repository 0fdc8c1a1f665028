namespace GooglePlayGames.BasicApi
{
	/// <summary>
	/// Leaderboard timespan. Represents which time period scores should be listed from.
	/// </summary>
    public enum LeaderboardTimeSpan
    {
		/// <summary>
		/// The daily leaderboard timespan.
		/// </summary>
        Daily = 1, // Constants.TIME_SPAN_DAILY / LeaderboardVariant.TIME_SPAN_DAILY

		/// <summary>
		/// The weekly leaderboard timespan.
		/// </summary>
        Weekly = 2, // Constants.TIME_SPAN_WEEKLY / LeaderboardVariant.TIME_SPAN_WEEKLY

		/// <summary>
		/// The all time leaderboard timespan.
		/// </summary>
        AllTime = 3, // Constants.TIME_SPAN_ALL_TIME / LeaderboardVariant.TIME_SPAN_ALL_TIME
    }
}
