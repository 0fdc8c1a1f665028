namespace GooglePlayGames.BasicApi.Events
{
	/// <summary>
	/// Event visibility.
	/// </summary>
	public enum EventVisibility
	{
		/// <summary>
		/// Hidden. An event that is not visible in the UI.
		/// </summary>
		Hidden = 1,

		/// <summary>
		/// Revealed. An event that is visible in the UI.
		/// </summary>
		Revealed = 2,
	}
}
