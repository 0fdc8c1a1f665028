using UnityEngine;
using GooglePlayGames;

/// <summary>
/// Increments Play Games events; nothing is sent while the player is not signed in.
/// </summary>
public static class GRGooglePlayEvents
{
	public static void SubmitEvent(string eventId, uint steps)
	{
		if (Social.localUser.authenticated)
		{
			PlayGamesPlatform.Instance.Events.IncrementEvent(eventId, steps);
		}
	}
}
