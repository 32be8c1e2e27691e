using UnityEngine;

/// <summary>
/// The simple move example.
/// </summary>
public class SimpleMoveExample : MonoBehaviour
{
    /// <summary>
    /// The m_previous.
    /// </summary>
    private Vector3 m_previous;
    /// <summary>
    /// The m_target.
    /// </summary>
    private Vector3 m_target;
    /// <summary>
    /// The m_original position.
    /// </summary>
    private Vector3 m_originalPosition;
    /// <summary>
    /// The bounding volume.
    /// </summary>
    public Vector3 BoundingVolume = new Vector3(3f, 1.0f, 3f);
    /// <summary>
    /// The speed.
    /// </summary>
    public float Speed = 10f;

    /// <summary>
    /// The start.
    /// </summary>
    void Start()
    {
        m_originalPosition = transform.position;
        m_previous = transform.position;
        // With the target equal to the start position, the first Update is already within 0.1 and
        // picks a random target at once.
        m_target = transform.position;
    }

    /// <summary>
    /// The update.
    /// </summary>
    void Update()
    {
        // t = deltaTime * Speed; at 60 fps and Speed 10, t is about 0.17, so each frame covers
        // about a sixth of the remaining gap and slows near the target.
        transform.position = Vector3.Slerp(m_previous, m_target, Time.deltaTime * Speed);
        m_previous = transform.position;

        // A new target is picked only within 0.1 units, so the object keeps wandering.
        if (Vector3.Distance(m_target, transform.position) < 0.1f)
        {
            // The step is 0.7 to 4 units in any direction; each axis is then clamped to the start
            // position plus or minus BoundingVolume, e.g. x within 3 units.
            m_target = transform.position + (Random.onUnitSphere * Random.Range(0.7f, 4f));
            m_target.Set(Mathf.Clamp(m_target.x, m_originalPosition.x - BoundingVolume.x, m_originalPosition.x + BoundingVolume.x),
                         Mathf.Clamp(m_target.y, m_originalPosition.y - BoundingVolume.y, m_originalPosition.y + BoundingVolume.y),
                         Mathf.Clamp(m_target.z, m_originalPosition.z - BoundingVolume.z, m_originalPosition.z + BoundingVolume.z));
        }
    }
}
