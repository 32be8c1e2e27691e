/*
 * Holds a character's Animation clips and named states, its hand transforms, its chosen weapons
 * and a skin material. SetState finds the clip whose name matches a state's Name. Setting Skin
 * applies the material to the first child's SkinnedMeshRenderer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AnimHelper : MonoBehaviour {
    public Animation anim;
    public AnimationClip[] clips;
    [HideInInspector]
    public string[] clipNames;

    public float animCurrentFrame = 0;
    private AnimationClip currentClip;
    [HideInInspector]
    public List<AnimState> AnimStates = new List<AnimState>();

    public Transform leftHand, rightHand;

    [HideInInspector]
    public string currentLeftWeapon = string.Empty, currentRightWeapon = string.Empty;
    [HideInInspector]
    public int selectedWeaponLeft, selectedWeaponRight;

    /// <summary>
    /// The setter calls ChangeSkin only when the material differs, so assigning the current skin
    /// again does not reapply the shader.
    /// </summary>
    public Material Skin
    {
        get
        {
            return this.skin;
        }
        set
        {
            if (this.skin != value)
            {
                this.skin = value;
                this.ChangeSkin();
            }
        }
    }

    private Material skin;

    public GameObject mainCamera, GUI;

    public SkinnedMeshRenderer _FPSRenderer;

    private SkinnedMeshRenderer smr;

    [HideInInspector]
    public Vector3 lastTPSPosition;
    [HideInInspector]
    public Quaternion lastTPSRotation;

    [HideInInspector]
    public int currentCharacter = 0;


    /// <summary>
    /// Rebuilds clipNames so that clipNames[i] is always the name of clips[i].
    /// </summary>
    public void Refresh()
    {
        anim = gameObject.GetComponent<Animation>();
        clipNames = new string[clips.Length];

        for (int i = 0; i < clips.Length; i++)
        {
            clipNames[i] = clips[i].name;
        }
    }

    public float AnimFrame
    {
        get
        {
            return this.animCurrentFrame;
        }
        set
        {
            this.animCurrentFrame = value;
        }
    }

    /// <summary>
    /// The id indexes AnimStates by position, not by AnimState.Id; an unknown clip name leaves
    /// currentClip unchanged.
    /// </summary>
    public void SetState(int id)
    {

        if (anim == null)
        {
            Refresh();
        }

        var listMan = clips.ToList();
        var myClip = listMan.FirstOrDefault(g => g.name == this.AnimStates[id].Name);
        if (myClip != null)
        {
            this.currentClip = myClip;
        }
        else
        {
            Debug.Log("greska unesite ime postojece animacije");
        }
    }

    /// <summary>
    /// The renderer is cached from the first child on the first call. A renderer with no material
    /// gets a new one even when skin is null. The shader is set on the shared material, so every
    /// renderer using that material changes.
    /// </summary>
    private void ChangeSkin()
    {
        if (this.smr == null)
            this.smr = this.gameObject.transform.GetChild(0).GetComponent<SkinnedMeshRenderer>();

        if (this.smr.sharedMaterial == null)
        {
            this.smr.sharedMaterial = new Material(Shader.Find("Unlit/Transparent Cutout"));
        }

        if (this.skin == null)
            return;

        this.smr.sharedMaterial = this.skin;
        this.smr.sharedMaterial.shader = Shader.Find("Unlit/Transparent Cutout");
    }
}

[Serializable]
public class AnimState
{
    public int Id;
    public string Name;
    public float Frame;
    public float animationDuration;
    public float currentFrame;
}
