/*
 * Rotates this object every frame in one of three modes chosen by the flags. Radar spins in place
 * about world back at 50 degrees per second. guns spins in place at 100 (loadingCube, about down)
 * or 30 (about up). Otherwise the object orbits its parent's position at one degree per second,
 * forward or back.
 */
using UnityEngine;

public class SpinAround : MonoBehaviour {

    public bool Radar;
    public bool loadingCube;
    public bool guns;
    public bool rotateForward = true;

    void Update()
    {
        if (!Radar)
        {
            if (!guns)
            {
                if (rotateForward)
                    transform.RotateAround(transform.parent.position, Vector3.forward, Time.deltaTime);
                else
                    transform.RotateAround(transform.parent.position, Vector3.back, Time.deltaTime);
            }
            else
            {
                if (loadingCube)
                    transform.RotateAround(transform.position, Vector3.down, Time.deltaTime * 100.0f);
                else
                    transform.RotateAround(transform.position, Vector3.up, Time.deltaTime * 30.0f);
            }
        }
        else
        {
            transform.RotateAround(transform.position, Vector3.back, Time.deltaTime * 50);
        }
        
    }
}
