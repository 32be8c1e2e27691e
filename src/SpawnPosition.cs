/*
 * Marks this spawn point Busy while a collider tagged "Player" stays in its trigger, and clears it
 * when one leaves.
 */
using UnityEngine;

public class SpawnPosition : MonoBehaviour {

    public bool Busy;

    public TeamColor TeamColor;

    void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player")
        {
            Busy = true;
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            Busy = false;
        }
    }
}
