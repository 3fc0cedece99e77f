/// <summary>
/// Native ad network option with the single fixed code 27; the default value 0 matches no member.
/// </summary>
public enum NativeAds:int{ ADMOBNATIVEAD = 27 }
