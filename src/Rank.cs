/*
 * Immutable description of one rank: its display name, icon resource path, the points needed to
 * reach it, and its level number.
 */
using UnityEngine;

public class Rank
{
    public readonly string rankName;
    public readonly string pathToIcon;
    public readonly int pointsRequired;
    public readonly int level;


    public Rank(string name, string iconPath, int pointsToGet, int level)
    {
        this.rankName = name;
        this.pathToIcon = iconPath;
        this.pointsRequired = pointsToGet;
        this.level = level;
    }
}
