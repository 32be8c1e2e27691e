using UnityEngine;

/// <summary>
/// The simple GPU instancing component.
/// </summary>
[System.Serializable]
public class SimpleGPUInstancingComponent
{
    /// <summary>
    /// The object renderer.
    /// </summary>
    public Renderer ObjectRenderer;
    /// <summary>
    /// The object color.
    /// </summary>
    public Color ObjectColor;
}
