using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi
{
	/// <summary>
	/// A delegate that is called to notify you of new incoming invitations.
	/// </summary>
	/// <param name="invitation">Invitation.</param>
	/// <param name="shouldAutoAccept">If set to <c>true</c> should auto accept.</param>
	public delegate void InvitationReceivedDelegate (Invitation invitation, bool shouldAutoAccept);
}
