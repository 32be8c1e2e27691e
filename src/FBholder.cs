/*
 * An empty component with no fields or methods, usable as a marker on a GameObject.
 */
using UnityEngine;

public class FBholder : MonoBehaviour
{
}
