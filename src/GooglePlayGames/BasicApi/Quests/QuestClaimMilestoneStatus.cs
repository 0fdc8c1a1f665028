namespace GooglePlayGames.BasicApi.Quests
{
	/// <summary>
	/// The result from a Quest ClaimMilestone call.
	/// </summary>
	public enum QuestClaimMilestoneStatus
    {
		Success = 0, // Constants.STATUS_SUCCESS
		BadInput = 1, // Constants.STATUS_BAD_INPUT
		InternalError = 2, // Constants.STATUS_INTERNAL_ERROR
		NotAuthorized = 3, // Constants.STATUS_NOT_AUTHORIZED
		Timeout = 4, // Constants.STATUS_TIMEOUT
		/// <summary>
		/// Codes 5 and 6 here mean something different from the same numbers in QuestAcceptStatus.
		/// </summary>
		MilestoneAlreadyClaimed = 5, // Constants.STATUS_MILESTONE_ALREADY_CLAIMED
		MilestoneClaimFailed = 6, // Constants.STATUS_MILESTONE_CLAIM_FAILED
    }
}
