/*
 * Serializable record of one player's view ID, name and collected count.
 */
using System;
using UnityEngine;

[Serializable]
public class CollectableScoreManager
{
    public string playerViewID;
    public string playerName;
    public int collected;
}
