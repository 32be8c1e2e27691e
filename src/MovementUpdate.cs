using UnityEngine;

/// <summary>
/// Keeps a networked character's position and rotation in step across peers: the owner sends them
/// when they change, the other peers apply what they receive. Single player sends nothing.
/// CharConnector disables it when a monster is hidden or stopped.
/// </summary>
[RequireComponent(typeof(NetworkView))]
public class MovementUpdate : MonoBehaviour
{
    /// <summary>
    /// Movement or turning below these limits is not sent.
    /// </summary>
    public float positionThreshold = 0.05f;
    public float rotationThreshold = 1f;

    private NetworkView netView;
    private Vector3 lastPosition;
    private Quaternion lastRotation;

    void Start()
    {
        netView = GetComponent<NetworkView>();
        lastPosition = transform.position;
        lastRotation = transform.rotation;
    }

    void Update()
    {
        if (Constants.IS_SINGLE_PLAYER || netView == null || !netView.isMine)
        {
            return;
        }

        if (Vector3.Distance(transform.position, lastPosition) >= positionThreshold
            || Quaternion.Angle(transform.rotation, lastRotation) >= rotationThreshold)
        {
            lastPosition = transform.position;
            lastRotation = transform.rotation;
            netView.RPC("UpdateMovement", RPCMode.Others, transform.position, transform.rotation);
        }
    }

    [RPC]
    void UpdateMovement(Vector3 newPosition, Quaternion newRotation)
    {
        // The owner's own copy is never moved by a stale echo.
        if (netView != null && netView.isMine)
        {
            return;
        }
        transform.position = newPosition;
        transform.rotation = newRotation;
    }
}
