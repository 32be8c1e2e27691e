/*
 * Sets trigerTwoEnter on the parent's TriggerTerenParts while the shooter is inside this trigger,
 * and clears it on exit. Start caches the shooter and the parent component.
 */
using UnityEngine;

public class TriggerTwo : MonoBehaviour {

    public bool trigerTwoEnter;
    TriggerTerenParts triggerTerenParts;

    GameObject shooter;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject == shooter)
        {
            triggerTerenParts.trigerTwoEnter = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject == shooter)
        {
            triggerTerenParts.trigerTwoEnter = false;
        }
    }

    void Start()
    {
        shooter = Helpers.GetShooter();
        triggerTerenParts = transform.parent.GetComponent<TriggerTerenParts>();
    }

}
