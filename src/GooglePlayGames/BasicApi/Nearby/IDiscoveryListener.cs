namespace GooglePlayGames.BasicApi.Nearby
{
	/// <summary>
	/// Interface for a class that handles endpoint discovery events.
	/// </summary>
	public interface IDiscoveryListener
	{
		/// <summary>
		/// Called when an endpoint is first discovered.
		/// </summary>
		/// <param name="discoveredEndpoint">Discovered endpoint.</param>
		void OnEndpointFound (EndpointDetails discoveredEndpoint);

		/// <summary>
		/// Called when an endpoint has been lost.
		/// </summary>
		/// <param name="lostEndpointId">Lost endpoint identifier.</param>
		void OnEndpointLost (string lostEndpointId);
	}
}
