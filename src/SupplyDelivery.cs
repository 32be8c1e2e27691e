/*
 * Serializable, read-only pair of start and end time strings, set once at construction.
 */
using UnityEngine;
using System;

[Serializable]
public class SupplyDelivery
{
    public readonly string startTime;
    public readonly string endTime;

    public SupplyDelivery(string startTime, string endTime)
    {
        this.startTime = startTime;
        this.endTime = endTime;
    }
}
