/*
 * Runs the whole rendered image through PostMaterial as a post-process, also in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class WallhackScreenFX : MonoBehaviour
{
    public Material PostMaterial;
    
    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        Graphics.Blit(source, destination, PostMaterial);
    }
}
