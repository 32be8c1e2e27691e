/*
 * Spins the object in place around its own forward, right or up axis at 50 degrees per second; any
 * other direction value leaves it still.
 */
using UnityEngine;

public class RotateObject : MonoBehaviour {

    public Directions direction;

	// Update is called once per frame
	void Update () {
        switch (direction)
        {
            case Directions.Forward:
                transform.RotateAround(transform.position, transform.forward, Time.deltaTime * 50f);
                break;
            case Directions.Right:
                transform.RotateAround(transform.position, transform.right, Time.deltaTime * 50f);
                break;
            case Directions.Up:
                transform.RotateAround(transform.position, transform.up, Time.deltaTime * 50f);
                break;
        }
	}
}
