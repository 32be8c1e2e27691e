/*
 * While a Player-tagged collider stays in this trigger, the player's controller is marked as on a
 * ladder, and its motor's gravity and maximum fall speed are held at zero. When the player leaves,
 * the flag is cleared, ResetLadder is called and both values are set back to 20.
 */
using UnityEngine;

public class Ladder : MonoBehaviour
{
    public bool canJump;

    void OnTriggerStay(Collider col)
    {
        if (col.tag == "Player")
        {
            col.gameObject.GetComponent<MobileFPSInputController>().inLadder = true;
            col.gameObject.GetComponent<CharacterMotorCS>().movement.gravity = 0;
            col.gameObject.GetComponent<CharacterMotorCS>().movement.maxFallSpeed = 0;
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.tag == "Player")
        {
            col.gameObject.GetComponent<MobileFPSInputController>().inLadder = false;
            col.gameObject.GetComponent<MobileFPSInputController>().ResetLadder();
            col.gameObject.GetComponent<CharacterMotorCS>().movement.gravity = 20;
            col.gameObject.GetComponent<CharacterMotorCS>().movement.maxFallSpeed = 20;
        }
    }
}
