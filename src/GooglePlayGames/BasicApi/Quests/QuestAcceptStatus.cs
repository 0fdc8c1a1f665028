namespace GooglePlayGames.BasicApi.Quests
{
	/// <summary>
	/// The result from an Quest Accept call.
	/// A STATUS_SUCCESS for the Accept callback indicates only that the RPC has 
	/// completed successfully, and not that the quest was accepted successfully.
	/// To determine whether the quest was accepted successfully, use the following
	/// methods:
	/// 1. Check that the status code is STATUS_SUCCESS.
	/// 2. Check the other QuestAcceptStatus codes to know how the accept failed.
	/// 3. Check that IQuest object is non-null; if it is not non-null, the quest
	/// was not accepted.
	/// </summary>
	public enum QuestAcceptStatus
    {
		/// <summary>
		/// Codes 0 to 4 have the same numbers and names as in QuestClaimMilestoneStatus. Only 5 and
		/// 6 differ, so read a raw code against the right enum.
		/// </summary>
		Success = 0, // Constants.STATUS_SUCCESS
		BadInput = 1, // Constants.STATUS_BAD_INPUT
		InternalError = 2, // Constants.STATUS_INTERNAL_ERROR
		NotAuthorized = 3, // Constants.STATUS_NOT_AUTHORIZED
		Timeout = 4, // Constants.STATUS_TIMEOUT
		QuestNoLongerAvailable = 5, // Constants.STATUS_QUEST_NO_LONGER_AVAILABLE
		QuestNotStarted = 6, // Constants.STATUS_QUEST_NOT_STARTED
    }
}
