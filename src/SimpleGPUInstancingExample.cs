using UnityEngine;

/// <summary>
/// The simple GPU instancing example.
/// </summary>
public class SimpleGPUInstancingExample : MonoBehaviour
{
    /// <summary>
    /// The objects.
    /// </summary>
    public SimpleGPUInstancingComponent[] Objects;

    /// <summary>
    /// The start.
    /// </summary>
	void Start ()
    {
        // A property block sets a colour per renderer without creating material copies; one block
        // is reused for every entry.
        MaterialPropertyBlock block = new MaterialPropertyBlock();
        if (Objects != null && Objects.Length > 0)
        {
            for (int i = 0; i < Objects.Length; i++)
            {
                block.SetColor("_Color", Objects[i].ObjectColor);
                Objects[i].ObjectRenderer.SetPropertyBlock(block);
            }
        }
	}
}
