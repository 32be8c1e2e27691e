/*
 * Declares callbacks for a transform entering or leaving a collectable's trigger.
 */
using UnityEngine;

public interface ICollectableObject
{
    void TriggerEntered(Transform trans, CollectableObject collectableReference);
    void TriggerExited(Transform trans, CollectableObject collectableReferece);
}
