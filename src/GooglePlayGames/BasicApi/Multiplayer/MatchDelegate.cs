namespace GooglePlayGames.BasicApi.Multiplayer
{
	/// <summary>
	/// A delegate that is called when the plugin first connects to a turn based match.
	/// If this callback is called, it means there was a new unread match.
	/// If this is set, it will be called when the callback is set, OnStateLoaded
	/// is also called. This way you can determine newness of the match in 2 ways.
	/// 
	/// Note: This method could be called multiple times if the user continues to play the
	/// match in the background. That means the turn can hop from one player to the next, and
	/// eventually back to this user. Should that happen, you'll see MatchDelegate called for
	/// each turn.
	/// </summary>
	public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}
