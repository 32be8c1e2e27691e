using UnityEngine;

/// <summary>
/// Coins comes first, so it is 0 and the default value.
/// </summary>
public enum videoReward { Coins, Exp, None, Point }
