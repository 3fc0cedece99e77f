/// <summary>
/// Store platforms with fixed codes 41 to 43; the default value 0 names none of them.
/// </summary>
public enum Platform { Google = 41, Apple = 42, Amazon = 43}
