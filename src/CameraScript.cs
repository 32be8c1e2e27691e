using UnityEngine;

/// <summary>
/// The kart's chase camera: it follows the car body from behind and above and looks at it. While
/// useCarRotation is set it swings round with the car's heading; cleared (the race is over and the
/// AI drives) it keeps its last heading and only follows.
/// </summary>
public class CameraScript : MonoBehaviour
{
    /// <summary>
    /// The car body; taken from the car's "Body" child when not set.
    /// </summary>
    public Transform target;

    public bool useCarRotation = true;

    public float distance = 6f;
    public float height = 2.5f;
    public float lookHeight = 1f;
    public float followDamping = 8f;
    public float rotationDamping = 3f;

    private float heading;

    void Start()
    {
        if (target == null && transform.root != transform)
        {
            target = transform.root.Find("Body");
        }
        if (target != null)
        {
            heading = target.eulerAngles.y;
        }
    }

    void LateUpdate()
    {
        if (target == null)
        {
            return;
        }
        if (useCarRotation)
        {
            heading = Mathf.LerpAngle(heading, target.eulerAngles.y, rotationDamping * Time.deltaTime);
        }
        Vector3 wanted = target.position - Quaternion.Euler(0f, heading, 0f) * Vector3.forward * distance + Vector3.up * height;
        transform.position = Vector3.Lerp(transform.position, wanted, followDamping * Time.deltaTime);
        transform.LookAt(target.position + Vector3.up * lookHeight);
    }
}
