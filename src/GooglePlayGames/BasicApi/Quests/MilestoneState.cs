namespace GooglePlayGames.BasicApi.Quests
{
	// please keep this in sync with MilestoneState.java.
	/// <summary>
	/// The state of a given milestone.
	/// </summary>
	public enum MilestoneState
	{
		/// <summary>
		/// Not started.
		/// The quest carrying this milestone has been accepted, but the current 
		/// event count is less than the required event count for the milestone.
		///  The player has not started making progress towards completion of 
		/// this milestone.
		/// </summary>
		NotStarted = 1, 

		/// <summary>
		/// Not completed.
		/// The quest carrying this milestone has been accepted.
		/// The associated event count for this milestone is >= 0, but less than
		/// the required event count for the milestone.
		/// The player has made progressed toward, but not completed or claimed 
		/// reward for, this milestone.
		/// </summary>
		NotCompleted = 2, 

		/// <summary>
		/// Completed, Not Claimed.
		/// The quest carrying this milestone has been accepted.
		/// The current event count for this milestone is >= the required event 
		/// count for the milestone.
		/// The player has made enough progress to complete the quest, but e
		/// ither has not yet claimed the reward for this milestone, or the claim
		/// call has not yet returned. The player should receive credit for this 
		/// milestone regardless of the quest's expiration status.
		/// </summary>
		CompletedNotClaimed = 3, 

		/// <summary>
		/// Completed, Claimed.
		/// The quest carrying this milestone has been accepted and completed.
		/// The player has claimed the reward for this milestone. The quest did 
		/// not expired when the milestone was claimed.
		/// This is the terminal state for a milestone; it transitions to 
		/// STATE_CLAIMED when the player claims the reward.
		/// </summary>
		Claimed = 4
	}
}
