/*
 * Three status bar behavior options: Ignore, RespectButtons and Respect.
 */
namespace ChartboostSDK
{
	public enum CBStatusBarBehavior
	{
		Ignore,
		RespectButtons,
		Respect,
	}
}
