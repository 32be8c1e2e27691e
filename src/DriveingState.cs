/*
 * Names driving states, with None as the default zero value.
 */
using UnityEngine;

public enum DriveingState
{
    None,Accelerate,Slow,Stop
}
