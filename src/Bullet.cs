/*
 * A component whose only content is the public Rigidbody field holle.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
	public Rigidbody holle;
}
