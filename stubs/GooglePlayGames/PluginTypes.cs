// Stand-in for the outside service Google Play Games: the small types and namespaces its shipped files in src/ name.
namespace GooglePlayGames.BasicApi
{
	public enum CommonStatusCodes
	{
		Success = 0,
		Error = 13,
	}

	public enum ResponseStatus
	{
		Success = 1,
		InternalError = -2,
		NotAuthorized = -3,
	}

	/// <summary>
	/// Named by IClientImpl's alias only.
	/// </summary>
	public class Stats
	{
	}
}

namespace GooglePlayGames.BasicApi.Events
{
	public interface IEvent
	{
		string Id { get; }

		ulong CurrentCount { get; }
	}
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation
	{
	}

	public class TurnBasedMatch
	{
	}
}

namespace GooglePlayGames.BasicApi.Nearby
{
	public struct EndpointDetails
	{
	}
}

namespace GooglePlayGames.BasicApi.SavedGame
{
	internal static class SavedGameNamespace
	{
	}
}

namespace GooglePlayGames.OurUtils
{
	internal static class OurUtilsNamespace
	{
	}
}

namespace GooglePlayGames.Native.PInvoke
{
	internal class PlatformConfiguration
	{
	}
}

namespace GooglePlayGames.Native.Cwrapper
{
	internal static class CwrapperNamespace
	{
	}
}

namespace Com.Google.Android.Gms.Common.Api
{
	public class Status
	{
	}
}
