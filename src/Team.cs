/*
 * Team values, with Undeclared as zero so the default means no team.
 */
using UnityEngine;

internal enum Team
{
    Red = 1, Blue = 2, Undeclared = 0
}
