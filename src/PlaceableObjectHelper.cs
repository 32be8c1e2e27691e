using UnityEngine;

/// <summary>
/// This class holds a reference to potentially placeable object.
/// </summary>
[System.Serializable]
public class PlaceableObjectHelper
{
    // All atributes that are used to hold real world data
    public GameLevelEditor.ObjectCategory category;
    /// <summary>
    /// Position, rotation and scale are kept as separate floats so the record serializes without
    /// depending on Unity vector types.
    /// </summary>
    public float posX, posY, posZ;
    public float rotX, rotY, rotZ;
    public float scale;
    public string objName;
    public int trisCount;
    public int segX, segY;

    // Real reference to instantiated object
    [System.NonSerialized] public GameObject instance;

    // This class will be created whenever user wants to spawn a new prefab
    public PlaceableObjectHelper(string prefabName, Vector3 pos, Vector3 rot,float scale, GameLevelEditor.ObjectCategory cat, int trisCount, int sX, int sY)
    {
        this.objName = prefabName;
        this.category = cat;
        this.posX = pos.x;
        this.posY = pos.y;
        this.posZ = pos.z;
        this.rotX = rot.x;
        this.rotY = rot.y;
        this.rotZ = rot.z;
        this.scale = scale;
        this.trisCount = trisCount;
        this.segX = sX;
        this.segY = sY;
    }

    /// <summary>
    /// Copies the live instance's transform back into the saved fields; call before saving or the
    /// record keeps its spawn values.
    /// </summary>
    public void SyncTransform()
    {
        // Records with no spawned instance keep their stored values untouched.
        if (instance == null) return;

        posX = instance.transform.position.x;
        posY = instance.transform.position.y;
        posZ = instance.transform.position.z;
        // Local Euler angles are stored, so the values match world rotation only while the
        // instance has no rotated parent.
        rotX = instance.transform.localEulerAngles.x;
        rotY = instance.transform.localEulerAngles.y;
        rotZ = instance.transform.localEulerAngles.z;
        // Only the x component is kept, so scale is assumed uniform; a non-uniform scale loses y
        // and z.
        scale = instance.transform.localScale.x;
    }
}
