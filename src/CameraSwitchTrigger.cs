/*
 * Switches the camera mode when the shooter leaves this trigger volume. Each trigger is set in the
 * Inspector as side one or side two. Leaving through side one sets the TPS flag on, and leaving
 * through side two sets it off. GameManager then toggles the camera and character movement is
 * switched back on. A tenth-of-a-second cooldown blocks an immediate second switch.
 */
using UnityEngine;

public class CameraSwitchTrigger : MonoBehaviour
{
    GameManager gManager;

    public bool trigerOneEnter;
    public bool trigerTwoEnter;

    bool trigerterenParts;
    bool canSwitch = true;
    // Use this for initialization
    void Start ()
    {
        gManager = FindObjectOfType<GameManager>();
	}


    void OnTriggerEnter(Collider other)
    {
        // Only the object returned by Helpers.GetShooter counts here, not any object tagged
        // Player.
        if (canSwitch &&  other.tag == "Player" && other.gameObject == Helpers.GetShooter())
        {
            trigerterenParts = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (canSwitch && other.tag == "Player" && other.gameObject == Helpers.GetShooter())
        {
            CharConnector charConnector = other.gameObject.GetComponent<CharConnector>();

            if(charConnector != null && gManager != null)
            {
                trigerterenParts = false;

                // Exactly one of the two Inspector flags must be set. With both or neither set,
                // leaving the trigger changes nothing.
                if (trigerOneEnter == true && trigerTwoEnter == false)
                {
                    Constants.TPS_CAMERA = true;
                    gManager.ToggleCamera();
                    charConnector.MoveONOFF(true);
                    canSwitch = false;
                    // canSwitch stays false until ToggleSwitch runs 0.1 s later, so an enter or
                    // exit fired again inside that window is ignored.
                    Invoke("ToggleSwitch", .1f);
                }
                else if (trigerOneEnter == false && trigerTwoEnter == true)
                {
                    Constants.TPS_CAMERA = false;
                    gManager.ToggleCamera();
                    charConnector.MoveONOFF(true);
                    canSwitch = false;
                    Invoke("ToggleSwitch", .1f);
                }

            }

        }
    }

    void ToggleSwitch()
    {
        canSwitch = true;
    }

}
