using UnityEngine;

/// <summary>
/// Marks a character for the radar. The game switches it off on the local player and on hidden or
/// stopped monster slots, and back on when a player joins the slot; it holds no data of its own.
/// </summary>
public class RadarMarker : MonoBehaviour
{
}
