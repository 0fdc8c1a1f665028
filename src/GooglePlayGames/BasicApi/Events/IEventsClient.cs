using System;
using System.Collections.Generic;

namespace GooglePlayGames.BasicApi.Events
{
	/// <summary>
	/// Events client.
	/// Allows games to fetch and increment events owned by the current player.
	/// </summary>
    public interface IEventsClient
    {
		/// <summary>
		/// Fetch all events to which the player has access.
		/// </summary>
		/// <param name="source">Origination of data to use when loading from cache or network.</param>
		/// <param name="callback">Callback invoked with the Response as well as the list of events.</param>
		void FetchAllEvents(DataSource source,
                            Action<ResponseStatus, List<IEvent>> callback);

		/// <summary>
		/// Fetch a single event.
		/// </summary>
		/// <param name="source">Origination of data to use when loading from cache or network.</param>
		/// <param name="eventId">Event identifier.</param>
		/// <param name="callback">Callback invoked with Response as well as the event loaded.</param>
        void FetchEvent(DataSource source, string eventId, Action<ResponseStatus, IEvent> callback);

		/// <summary>
		/// Increments the specified event which is readable and owned by the current player.
		/// 
		/// This method is intended to be a fast, fire and forget method - there is no notification
		/// of success or failure.  Since it can be called over and over, it is safe to ignore
		/// this and rely on sync, or a future call to increment to catch any failures.
		/// 
		/// Note that this method can actually request the same event multiple times if it's
		/// incremented frequently, and depending on the timing of calls may actually request
		/// that new events be fetched.
		/// </summary>
		/// <param name="eventId">Event id.</param>
		/// <param name="stepsToIncrement">Steps to increment.</param>
        void IncrementEvent(string eventId, uint stepsToIncrement);
    }
}
