/// <summary>
/// Analytics choice codes: 0 means none, and the other two members use the fixed codes 16 and 17.
/// </summary>
public enum Analytics { NoAnalytics = 0, Google = 16, Flurry = 17 }
