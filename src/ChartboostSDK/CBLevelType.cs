using UnityEngine;

namespace ChartboostSDK
{
	/// <summary>
	/// Native level types which are sent to analytics.
	/// </summary>
	public enum CBLevelType
	{
		/// <summary>
		/// Values are explicit and start at 1, so keep existing numbers fixed when adding types.
		/// </summary>
		HIGHEST_LEVEL_REACHED = 1,
		CURRENT_AREA = 2,
		CHARACTER_LEVEL = 3,
		OTHER_SEQUENTIAL = 4,
		OTHER_NONSEQUENTIAL = 5,
	}
}
