/*
 * Marks a track corner with an initial DriveingState; TurnOnCheckPoint flips its child Checkpoint
 * object between active and inactive rather than only enabling it.
 */
using UnityEngine;

public class Point : MonoBehaviour
{
    GameObject checkPoint;
    public DriveingState initialDriveingState;
   
    void Start()
    {
        checkPoint = transform.FindChild("Checkpoint").gameObject;
    }

    public void TurnOnCheckPoint()
    {
        if (checkPoint.activeInHierarchy)
            checkPoint.SetActive(false);
        else
            checkPoint.SetActive(true);
    }
}
