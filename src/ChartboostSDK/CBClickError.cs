/*
 * Reasons a Chartboost ad click can fail, with explicit integer codes 0 to 3.
 */
namespace ChartboostSDK
{
	public enum CBClickError
	{
		UriInvalid = 0,
		UriUnrecognized = 1,
		AgeGateFailure = 2,
		Internal = 3
	}
}
