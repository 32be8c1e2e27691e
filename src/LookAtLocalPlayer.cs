/*
 * Turns this object each frame to face along the local player's camera view, yaw only; it
 * deactivates itself in single player or when nameplates are off.
 */
using UnityEngine;

public class LookAtLocalPlayer : MonoBehaviour
{
    private Transform localPlayerCam;
    private GameManager gman;
	// Use this for initialization
	void Start ()
	{
	    if (Constants.IS_SINGLE_PLAYER)
	    {
	        this.gameObject.SetActive(false);
	    }

	    this.gman = FindObjectOfType<GameManager>();
	}
	
	// Update is called once per frame
	void Update ()
	{
	    if (Constants.IS_SINGLE_PLAYER)
	    {
	        return;
	    }


        if (Helpers.GetMainCameraGO() != null)
        {
            this.localPlayerCam = Helpers.GetMainCameraGO().transform;
            if (Constants.TPS_CAMERA == false)
            {
                localPlayerCam = Helpers.GetMainCameraGO().transform;
            }
            else
            {
                // Third-person mode overrides the main camera with the character's cameraTPS.
                this.localPlayerCam = this.gman.character.cameraTPS.transform;
            }
        }
	    if (!Helpers.DataCont.useNameplates)
	    {
	        this.gameObject.SetActive(false);
            return;
	    }

	    if (localPlayerCam != null)
	    {
	        // Direction runs camera-to-object so forward points along the view; pitch and roll are
	        // zeroed to keep it upright.
	        var eulerRot = Quaternion.LookRotation(transform.position - localPlayerCam.transform.position).eulerAngles;
	        eulerRot.x = 0;
	        eulerRot.z = 0;
	        transform.eulerAngles = eulerRot;
	    }
	}
}
