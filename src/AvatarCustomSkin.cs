/*
 * Switches a set of skinned meshes between stored default materials, one override material, and
 * hidden or shown states. Start attaches a MaterialContainer to each mesh, and SetSkinMeshes later
 * reads the materials back from it.
 */
using UnityEngine;

public class AvatarCustomSkin : MonoBehaviour
{
    public SkinnedMeshRenderer[] avatarMesh;

    // Use this for initialization
    void Start ()
    {
	    for(int i = 0; i < avatarMesh.Length; i++)
        {
            avatarMesh[i].gameObject.AddComponent<MaterialContainer>();
        }
    }

    public void SetSkinMeshes()
    {
        for (int i = 0; i < avatarMesh.Length; i++)
        {
            // This expects a MaterialContainer on each mesh, which Start adds, so it should run
            // after Start.
            avatarMesh[i].materials = avatarMesh[i].GetComponent<MaterialContainer>().defaultMaterials;
        }
    }

    public void SetMaterialOnMeshes(Material mat)
    {
        for (int i = 0; i < avatarMesh.Length; i++)
        {
            avatarMesh[i].material = mat;
        }
    }

    public void HideAvatar()
    {
        for (int i = 0; i < avatarMesh.Length; i++)
            avatarMesh[i].enabled = false;
    }

    public void UnHideAvatar()
    {
        for (int i = 0; i < avatarMesh.Length; i++)
            avatarMesh[i].enabled = true;
    }
}
