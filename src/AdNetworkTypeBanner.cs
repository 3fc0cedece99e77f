/// <summary>
/// Banner ad network option with the single fixed code 28; the default value 0 matches no member.
/// </summary>
public enum AdNetworkTypeBanner { ADMOBBANNER = 28}
