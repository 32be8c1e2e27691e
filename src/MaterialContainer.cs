/*
 * Stores the SkinnedMeshRenderer's material array in defaultMaterials when Start runs.
 */
using UnityEngine;

public class MaterialContainer : MonoBehaviour {

    public Material[] defaultMaterials;

    public void Start()
    {
        defaultMaterials = transform.GetComponent<SkinnedMeshRenderer>().materials;
    }
}
