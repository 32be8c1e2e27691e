/*
 * Achievement categories; Kills aliases Other, so both share one value.
 */
using UnityEngine;
using UnityEngine.UI;
using P31RestKit;
using DarkTonic.MasterAudio;

internal enum AchivementsCategories
{
    Weapon,Map,Exploration,Other,Kills=Other
}
