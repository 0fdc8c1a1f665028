namespace ChartboostSDK
{
	/**
This enum conveys the type of error found while opening a redirect link for a post-impression.
*/
	public enum CBClickError {
		/**The URI you are redirecting to is invalid. This could indicate a malformed URL e.g. missing a protocol
(such as myapp:// or http:// or https://) or it could indicate that the destination is not a valid iOS App URL
*/
		UriInvalid = 0,
		/**The URI you are redirecting to is not recognized on this device e.g. the custom URL Scheme isn't registered
by any installed apps on the device
*/
		UriUnrecognized = 1,
		/**The redirect link could not be made because the age-gate failed
*/
		AgeGateFailure = 2,
		/**Something unexpected happened e.g. Chartboost went into the background while trying to show the web view.
*/
		Internal = 3,
	}
}
