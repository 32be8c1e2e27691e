/*
 * Tracks which qualifying colliders overlap this trigger. It turns the root CharConnector's
 * lightsaber animation on when one enters and off once none are left.
 */
using UnityEngine;
using System.Collections;

public class LegCollider : MonoBehaviour
{
    CharConnector conn;

    /// <summary>
    /// Set of overlapping colliders. The Contains check on enter lists each collider once, so a
    /// single exit removes it.
    /// </summary>
    ArrayList colliders = new ArrayList();

    // Use this for initialization
    void Start()
    {
        conn = transform.root.GetComponent<CharConnector>();
    }

    void OnTriggerEnter(Collider other)
    {
        if ((conn && other.tag == "Untagged") || other.tag == "Player") {
            if (!colliders.Contains (other)) {
                colliders.Add(other);
            }

            conn.StartStopLightsaberAnim(true);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if ((conn && other.tag == "Untagged") || other.tag == "Player")
        {
            if (colliders.Contains(other))
            {
                colliders.Remove(other);
            }

            if (colliders.Count <= 0) {
                conn.StartStopLightsaberAnim(false);
            }
        }
    }
}
