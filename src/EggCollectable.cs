/*
 * Collectable egg with an ID, an active flag that also shows or hides its GameObject, a remembered
 * position kept as three floats, and a skin applied to its first child's mesh. Its trigger ignores
 * everything once the game is finished. For the local player's own collider, it looks up the
 * server control again if it has none.
 */
using UnityEngine;
using System;

[Serializable]
public class EggCollectable : MonoBehaviour
{
    [NonSerialized]
    private ServerControl server;
    private int mID;
    private bool mActive;

    private float x;
    private float y;
    private float z;

    [NonSerialized]
    private MeshRenderer myMesh;
    private int skinID;

    private GameManager gMan;

    public bool Active
    {
        get { return mActive; }
        set
        {
            // Setting Active also toggles the GameObject, so an inactive egg gets no trigger
            // callbacks.
            this.mActive = value;
            this.gameObject.SetActive(value);
        }
    }

    public int ID
    {
        get { return mID; }
        set { mID = value; }
    }
    
    // Use this for initialization
    void Start()
    {
        gMan = FindObjectOfType<GameManager>();
        server = GameObject.FindGameObjectWithTag("ServerCore").GetComponent<ServerControl>();
    }

    public void OnTriggerEnter(Collider other)
    {
        if (gMan.IsGameFinished)
            return;

        if (other.transform.tag == "Player" && other.GetComponent<NetworkView>().isMine)
        {
            if(server == null)
                server = GameObject.FindGameObjectWithTag("ServerCore").GetComponent<ServerControl>();
        }
    }

    public void SetPositionReference(Vector3 vctr)
    {
        this.x = vctr.x;
        this.y = vctr.y;
        this.z = vctr.z;
    }

    public Vector3 GetPositionReference()
    {
        return new Vector3(x,y,z);
    }

    public void SetSkin(int id, Material mat)
    {
        skinID = id;
        // The renderer is looked up lazily, so SetSkin may be called before Start.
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

}
