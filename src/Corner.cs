/*
 * Tells the local shooter's CharConnector when it enters (true) or leaves (false) this trigger,
 * passing this corner's left flag; other colliders are ignored.
 */
using UnityEngine;

public class Corner : MonoBehaviour {

    public bool left;
	void OnTriggerEnter(Collider other) {
        if (other.tag == "Player" && other.gameObject == Helpers.GetShooter())
        {
            other.gameObject.GetComponent<CharConnector>().CollidesWithCorner(true, left);
        }
    }

    void OnTriggerExit(Collider other) {
        if (other.tag == "Player" && other.gameObject == Helpers.GetShooter())
        {
            other.gameObject.GetComponent<CharConnector>().CollidesWithCorner(false, left);
        }
    }
}
