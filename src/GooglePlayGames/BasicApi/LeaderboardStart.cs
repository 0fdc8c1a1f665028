namespace GooglePlayGames.BasicApi
{
	/// <summary>
	/// Leaderboard start. Represents where around the leaderboard to start listing scores.
	/// </summary>
    public enum LeaderboardStart
    {
		/// <summary>
		/// Top scores.
		/// </summary>
        TopScores = 1, // Constants.LEADERBOARD_START_TOP_SCORES / LeaderboardVariant.LEADERBOARD_START_TOP_SCORES

		/// <summary>
		/// Player centered.
		/// </summary>
        PlayerCentered = 2, // Constants.LEADERBOARD_START_PLAYER_CENTERED / LeaderboardVariant.LEADERBOARD_START_PLAYER_CENTERED
    }
}
