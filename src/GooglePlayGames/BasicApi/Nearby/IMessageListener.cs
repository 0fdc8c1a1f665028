namespace GooglePlayGames.BasicApi.Nearby
{
	/// <summary>
	/// Interface for a class that handles connection message events.
	/// </summary>
	public interface IMessageListener
	{
		/// <summary>
		/// Called when a message from a connected endpoint is received.
		/// </summary>
		/// <param name="remoteEndpointId">Remote endpoint identifier.</param>
		/// <param name="data">Data.</param>
		/// <param name="isReliableMessage">If set to <c>true</c> this is a reliable message.</param>
		void OnMessageReceived (string remoteEndpointId, byte[] data,
                               bool isReliableMessage);

		/// <summary>
		/// Called when a remote endpoint disconnects.
		/// </summary>
		/// <param name="remoteEndpointId">Remote endpoint identifier.</param>
		void OnRemoteEndpointDisconnected (string remoteEndpointId);
	}
}
