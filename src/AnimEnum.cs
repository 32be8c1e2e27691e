/*
 * Two enums give the same four animation states identical values 0 to 3.
 */
using UnityEngine;

public enum AnimEnum
{
    Shoot=0,Reload=1,walk=2,idle=3
}
public enum AnimEnumSurvival
{
    Shoot = 0, Reload = 1, walk = 2, idle = 3
}
