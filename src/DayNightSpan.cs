using UnityEngine;

/// <summary>
/// Night darkening of the player camera. While enabled, every rendered frame passes through the
/// material with its brightness set to NightStrength: 1 leaves the frame as bright as day, 0.4 is
/// full night. GameManager.StartDayNight steps NightStrength between the two and disables the
/// effect once day is reached.
/// </summary>
public class DayNightSpan : MonoBehaviour
{
    /// <summary>Brightness of the frame, 0..1 (values outside are clamped).</summary>
    public float NightStrength = 1f;

    /// <summary>The darkening material; it scales the frame's colour by its _Strength value.</summary>
    public Material material;

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        if (material != null)
        {
            material.SetFloat("_Strength", Mathf.Clamp01(NightStrength));
        }
        Graphics.Blit(source, destination, material);
    }
}
