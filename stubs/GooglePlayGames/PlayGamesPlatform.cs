// Stand-in for the outside service Google Play Games: a local user signs in and out; scores, achievements and events are kept.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Events;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesLocalUser : ILocalUser
	{
		public bool authenticated { get; internal set; }

		/// <summary>
		/// Signing in always succeeds here.
		/// </summary>
		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			callback(true);
		}
	}

	/// <summary>
	/// Counts the steps of each event id.
	/// </summary>
	public class PlayGamesEventsClient : IEventsClient
	{
		public Dictionary<string, ulong> counts = new Dictionary<string, ulong>();

		public void FetchAllEvents(DataSource source, Action<ResponseStatus, List<IEvent>> callback)
		{
			List<IEvent> events = new List<IEvent>();
			foreach (string id in counts.Keys)
			{
				events.Add(new PlayGamesEvent(id, counts[id]));
			}
			callback(ResponseStatus.Success, events);
		}

		public void FetchEvent(DataSource source, string eventId, Action<ResponseStatus, IEvent> callback)
		{
			ulong count;
			counts.TryGetValue(eventId, out count);
			callback(ResponseStatus.Success, new PlayGamesEvent(eventId, count));
		}

		public void IncrementEvent(string eventId, uint stepsToIncrement)
		{
			ulong count;
			counts.TryGetValue(eventId, out count);
			counts[eventId] = count + stepsToIncrement;
		}
	}

	internal class PlayGamesEvent : IEvent
	{
		public string Id { get; private set; }
		public ulong CurrentCount { get; private set; }

		public PlayGamesEvent(string id, ulong count)
		{
			Id = id;
			CurrentCount = count;
		}
	}

	public class PlayGamesPlatform : ISocialPlatform
	{
		private static PlayGamesPlatform m_instance;

		public static bool DebugLogEnabled;

		/// <summary>
		/// Reported scores by leaderboard id and achievement progress by achievement id.
		/// </summary>
		public Dictionary<string, long> scores = new Dictionary<string, long>();
		public Dictionary<string, double> achievements = new Dictionary<string, double>();

		private PlayGamesLocalUser m_localUser = new PlayGamesLocalUser();
		private PlayGamesEventsClient m_events = new PlayGamesEventsClient();

		public static PlayGamesPlatform Instance
		{
			get
			{
				if (m_instance == null)
				{
					m_instance = new PlayGamesPlatform();
				}
				return m_instance;
			}
		}

		/// <summary>
		/// Makes the platform Social.Active.
		/// </summary>
		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser
		{
			get { return m_localUser; }
		}

		public IEventsClient Events
		{
			get { return m_events; }
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (m_localUser.authenticated)
			{
				// Each report overwrites the stored score, even with a lower one, while Google
				// Play Games leaderboards keep the player's best score.
				scores[board] = score;
			}
			callback(m_localUser.authenticated);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (m_localUser.authenticated)
			{
				// Any progress value is stored as given, while in Google Play Games a progress of
				// 100 unlocks the achievement and 0 reveals it.
				achievements[achievementID] = progress;
			}
			callback(m_localUser.authenticated);
		}

		public void ShowAchievementsUI()
		{
			Debug.Log("Google Play Games would show the achievements");
		}

		public void ShowLeaderboardUI(string leaderboardId)
		{
			Debug.Log("Google Play Games would show the leaderboard " + leaderboardId);
		}

		public void SignOut()
		{
			m_localUser.authenticated = false;
		}
	}
}
