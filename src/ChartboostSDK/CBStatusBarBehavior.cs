/*
 * Three status bar handling modes, implicitly numbered 0, 1 and 2.
 */
namespace ChartboostSDK
{
	public enum CBStatusBarBehavior
	{
		Ignore,
		RespectButtons,
		Respect
	}
}
