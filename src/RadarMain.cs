/*
 * Declares no behaviour; it only adds a Radar Main component menu entry.
 */
using UnityEngine;

[AddComponentMenu("Daikon Forge/Examples/Radar/Radar Main")]
public class RadarMain : MonoBehaviour {
}
