namespace GooglePlayGames.BasicApi.Nearby
{
	/// <summary>
	/// Indicates the result of an attempt to initialize the Nearby Connections API manager.
	/// </summary>
	public enum InitializationStatus
    {
		/// <summary>
		/// Initialization was sucessful.
		/// </summary>
		Success, // Constants.INIT_STATUS_SUCCESS

		/// <summary>
		/// There is an API update required.
		/// </summary>
		VersionUpdateRequired, // Constants.INIT_STATUS_VERSION_UPDATE_REQUIRED

		/// <summary>
		/// There was an internal error.
		/// </summary>
		InternalError, // Constants.INIT_STATUS_INTERNAL_ERROR
    }
}
