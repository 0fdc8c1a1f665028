namespace GooglePlayGames.BasicApi
{
	/// <summary>
	/// Leaderboard collection. Represents which set of leaderboards to return.
	/// </summary>
    public enum LeaderboardCollection
    {
        /// <summary>
        /// These numbers must match the native collection constants named beside them.
        /// </summary>
        Public = 1, // Constants.COLLECTION_PUBLIC / LeaderboardVariant.COLLECTION_PUBLIC
        Social = 2 // Constants.COLLECTION_SOCIAL / LeaderboardVariant.COLLECTION_SOCIAL
    }
}
