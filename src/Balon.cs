/*
 * Drifts this object through the children of the scene object named BalonPath, in child order,
 * looping back to the first after the last, while spinning it about its own forward axis.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;

public class Balon : MonoBehaviour
{
    bool changedPosition;
    int atPosition;
    List<Transform> BalonPath;
    void Start()
    {
        GameObject BalonPathReference = GameObject.Find("BalonPath");
        if (BalonPath == null)
            BalonPath = new List<Transform>();
        // Children are collected once, in hierarchy order, and that order becomes the visiting
        // order.
        foreach (Transform child in BalonPathReference.transform)
            BalonPath.Add(child);
    }
    void Update()
    {
        if (BalonPath.Count > 0)
        {
            // Lerp by deltaTime/15 closes only a fraction of the remaining gap each frame (about
            // 1/900 at 60 fps), so the balloon slows near a waypoint and never reaches it exactly,
            // hence the 5-unit threshold.
            transform.position = Vector3.Lerp(transform.position, BalonPath[atPosition].position, Time.deltaTime / 15f);
            transform.RotateAround(transform.position, transform.forward, Time.deltaTime * 90f);
            float distance = Vector3.Distance(transform.position, BalonPath[atPosition].position);
            if (distance < 5f)
            {
                // The flag allows one advance per arrival and clears only once the balloon is 5 or
                // more units from its current target.
                if (!changedPosition)
                {
                    if (atPosition < BalonPath.Count - 1)
                        atPosition++;
                    else
                        atPosition = 0;
                    changedPosition = true;
                }
            }
            else
            {
                if (changedPosition)
                    changedPosition = false;
            }
        }
    }
}
