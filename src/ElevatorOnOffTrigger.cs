/*
 * Turns the parent's BoxCollider off while the locally owned player (CharConnector.isMine) is
 * inside this trigger and back on when it leaves; other players' characters leave it unchanged.
 */
using UnityEngine;



public class ElevatorOnOffTrigger : MonoBehaviour {


    private BoxCollider lift;
    private CharConnector isMineCharater;
	// Use this for initialization
	void Start () {
        lift = transform.parent.GetComponent<BoxCollider>(); 
	}
    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.tag == "Player")
        {
            CharConnector ch = other.GetComponent<CharConnector>();
            if (ch.isMine)
            {
                lift.enabled = false;
            
            }
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.transform.tag == "Player")
        {
            CharConnector ch = other.GetComponent<CharConnector>();
            if (ch.isMine)
            {
                lift.enabled = true;

            }

        }
    }
}
