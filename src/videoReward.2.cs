using UnityEngine;

/// <summary>
/// None comes last, so Coins is 0 and the default value.
/// </summary>
public enum videoReward { Coins, Exp, None, Point }
