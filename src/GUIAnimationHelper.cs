/*
 * Serializable record describing one GUI animation, looked up by id from the data container's
 * guiAnimations list.
 */
using UnityEngine;
using System;

[System.Serializable]
public class GUIAnimationHelper
{
    public int id;
    public string name;
    /// <summary>
    /// GUIEffects treats a time above zero as the pause in seconds between tween runs, and zero or
    /// less as continuous looping.
    /// </summary>
    public float time;
    public bool hasTimer;
    public string type;
    [NonSerialized]
    public GameObject go;
    public enum Animations
    {
        None,
        HorizontalAnimationTexture,
        VerticalAnimationTexture,
        HorizontalGlowTexture
    }
    public Animations animations;
    public enum GuiParticles
    {
        None,
        ChestFireNew,
        ChestGoldNew,
        ChestIceNew,
        ChestLinijeNew,
        ChestMagicNew,
        ChestPurpleStarsNew,
        TackiceNew
    }
    public GuiParticles guiParticles;
    public GUIAnimationHelper(int id, string name, float time, bool hasTimer, string type)
    {
        this.id = id;
        this.name = name;
        this.time = time;
        this.hasTimer = hasTimer;
        this.type = type;
    }

    /// <summary>
    /// This constructor leaves time at 0 and hasTimer false, so such entries loop continuously in
    /// GUIEffects.
    /// </summary>
    public GUIAnimationHelper(int id, string name, string type)
    {
        this.id = id;
        this.name = name;
        this.type = type;
    }
}
