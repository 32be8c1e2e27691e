using UnityEngine;

/// <summary>
/// Vision effect of a player camera (night vision, thermal vision ...). While enabled, every frame the
/// camera renders passes through the material of the current visionType. CharConnector keeps one on
/// the FPS and one on the TPS camera, switches them with enabled and sets the type on both.
/// </summary>
public class VisionControl : MonoBehaviour
{
    /// <summary>The effect shown.</summary>
    public VisionType visionType;

    /// <summary>One material per VisionType, in the enum's order.</summary>
    public Material[] visionMaterials;

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        Graphics.Blit(source, destination, GetMaterial());
    }

    private Material GetMaterial()
    {
        int index = (int)visionType;
        if (visionMaterials == null || index < 0 || index >= visionMaterials.Length)
        {
            return null;
        }
        return visionMaterials[index];
    }
}
