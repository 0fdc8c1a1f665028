// Stand-in for the outside service Prime31 EtceteraAndroid (native dialogs): prints what it would open.
using UnityEngine;

namespace Prime31
{
	public static class EtceteraAndroid
	{
		/// <summary>
		/// What the last call would have opened, for the host's show.
		/// </summary>
		public static string lastOpened;

		public static void openReviewPageInPlayStore(bool openInBrowser)
		{
			Open("review page in the Play Store");
		}

		public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML)
		{
			Open("email to " + toAddress + ", subject \"" + subject + "\"");
		}

		private static void Open(string what)
		{
			lastOpened = what;
			Debug.Log("EtceteraAndroid would open: " + what);
		}
	}
}
