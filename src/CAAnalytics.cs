/// <summary>
/// Analytics provider choice numbered 1 to 3; the default value 0 matches none of them.
/// </summary>
public enum CAAnalytics { FireBaseAnalytics = 1, GoogleAnalytics = 2, FlurryAnalytics = 3 }
