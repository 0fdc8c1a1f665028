namespace GooglePlayGames.BasicApi
{
	/// <summary>
	/// Origination of data to use when loading from cache or network.
	/// </summary>
    public enum DataSource
    {
		/// <summary>
		/// Read from data on disk if available then network.
		/// </summary>
        ReadCacheOrNetwork,

		/// <summary>
		/// Force a read over the network only.
		/// </summary>
        ReadNetworkOnly,
    }
}
