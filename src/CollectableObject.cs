/*
 * Combines a collectable's scene behaviour with a plain serializable snapshot of its state.
 * CollectableObject holds an ID, an information ID, an active flag, a stored position and a skin
 * ID, and hands trigger hits from the local player to an assigned callback.
 * CollectableObjectHelper copies those values out through the public getters, and SetMyInfo copies
 * them back, so the two form a save and restore pair.
 */
using System;
using UnityEngine;

[Serializable]
public class CollectableObject : MonoBehaviour
{
    [NonSerialized]
    private CollectableManager collectableManager;
    [NonSerialized]
    private ServerControl server;

    private int mID;
    private int informationID;
    private bool mActive;
    private float x;
    private float y;
    private float z;

    [NonSerialized]
    private MeshRenderer myMesh;
    
    private int skinID;

    [NonSerialized]
    public Action<Collider,CollectableObject> myAction;
 
    void Start ()
    {
        collectableManager = FindObjectOfType<CollectableManager>();
    }

    public void OnTriggerEnter(Collider other)
    {
        // Only a collider tagged Player whose NetworkView belongs to this client fires the
        // callback, and only when one has been assigned.
        if (other.tag == "Player" && other.GetComponent<NetworkView>().isMine && myAction != null)
        {
            myAction(other, this);
        }
    }

    #region Getters and Setters

    public bool Active
    {
        set
        {
            mActive = value;
            // Keeps the flag and the GameObject's active state in step.
            gameObject.SetActive(value);
        }
        get
        {
            return mActive;
        }
    }

    public int ID
    {
        set
        {
            mID = value;
        }
        get
        {
            return mID;
        }
    }

    public void SetPositionReference(Vector3 vctr)
    {
        // The position reference is kept apart from the transform and is never applied to it here.
        x = vctr.x;
        y = vctr.y;
        z = vctr.z;
    }

    public Vector3 GetPositionReference()
    {
        return new Vector3(x, y, z);
    }

    public void SetSkin(int id, Material mat)
    {
        skinID = id;
        // The renderer is looked up on the first child once, then reused.
        if (myMesh == null)
        {
            myMesh = transform.GetChild(0).GetComponent<MeshRenderer>();
        }
        myMesh.material = mat;
    }

    public int GetSkinID()
    {
        return skinID;
    }

    public int InformationID
    {
        get
        {
            return informationID;
        }
        set
        {
            informationID = value;
        }
    }
    #endregion

    public void SetMyInfo(CollectableObjectHelper obj)
    {
        mID = obj.mID;
        informationID = obj.informationID;
        // These are written straight to fields, so restoring neither toggles the GameObject nor
        // applies a skin material.
        mActive = obj.mActive;

        Vector3 m_transformVector = new Vector3(obj.x, obj.y, obj.z);
        SetPositionReference(m_transformVector);
        skinID = obj.skinID;
    }
}

[Serializable]
public class CollectableObjectHelper
{
    public int mID;
    public int informationID;
    public bool mActive;
    public float x, y, z;
    public int skinID;

    public CollectableObjectHelper(CollectableObject obj)
    {
        mID = obj.ID;
        informationID = obj.InformationID;
        mActive = obj.Active;

        Vector3 m_tempPos = obj.GetPositionReference();
      
        x = m_tempPos.x;
        y = m_tempPos.y;
        z = m_tempPos.z;

        skinID = obj.GetSkinID();
    }
}
