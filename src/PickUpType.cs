/*
 * Names pick-up effects, with None as the zero default.
 */
using UnityEngine;

public enum PickUpType
{
    None, SpeedBoost, OilSlip, Tesla, Freeze, Missile, Shield
}
