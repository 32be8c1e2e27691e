/*
 * Builds up a vertical look angle: each assignment to RotationY adds the value, then clamps the
 * total to -90..90.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ControlY : MonoBehaviour
{
    private float rotationY;
    private float minimumY = -90F;
    private float maximumY = 90F;
    public float RotationY
    {

        get { return rotationY; }
        set
        {
            rotationY += value;

            rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);

        }

    }
}
