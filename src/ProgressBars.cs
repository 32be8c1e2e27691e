/*
 * Looks up the scene's GameManager when the component starts and keeps it for SetProgressBars.
 */
using UnityEngine;
using Prime31;


public class ProgressBars : MonoBehaviour
{
    private GameManager gManager;

    void Start()
    {
        gManager = FindObjectOfType(typeof(GameManager)) as GameManager;
    }

    public void SetProgressBars(GameObject goPosition)
    {
    }
}
