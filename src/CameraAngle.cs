/*
 * Names camera angles, with None as the default zero value.
 */
using UnityEngine;

public enum CameraAngle
{
    None,Left,Right,Up
}
