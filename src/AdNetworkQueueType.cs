/// <summary>
/// Ad network queue order, taken in turn or by priority, with codes 1 and 2.
/// </summary>
public enum AdNetworkQueueType { RoundRobin = 1, Priority = 2 }
