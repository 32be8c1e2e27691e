/*
 * Caches the first GameManager found in the scene when it starts.
 */
using UnityEngine;

public class CameraAngleChanger : MonoBehaviour {
    private GameManager gManager;

    void Start()
    {
        gManager = FindObjectOfType<GameManager>();
    }
    void OnTriggerEnter(Collider other)
    {

    }

    void OnTriggerExit(Collider other)
    {

    }
}
