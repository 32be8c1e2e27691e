using UnityEngine;


public class DefaultSoundEffect : MonoBehaviour
{
    /// <summary>
    /// You need to set this to true, to play default footstep sound effect.
    /// </summary>
    public bool defaultInUse;
    /// <summary>
    /// Add your footstep sound effect from Labels.
    /// </summary>
    public DefaultSoundEffectEnum defaultSoundEffect;

    /// <summary>
    /// Unity stores the chosen member by its integer position, so inserting or reordering members
    /// changes saved selections.
    /// </summary>
    public enum DefaultSoundEffectEnum
    {
        metal,
        zemlja,
        drvo,
        beton,
        pesak,
        sneg,
        trava,
        voda
    }
}
