/*
 * Works as a trigger volume that marks a Player-tagged collider's HealthAndDamage as hidden on
 * entry and clears the mark on exit. This applies only when that object's connector Character has
 * isCharacter set.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class HiddenInTheBush : MonoBehaviour
{

    void OnTriggerEnter(Collider collider)
    {
        if (collider.tag =="Player")
        {
            HealthAndDamage h = collider.GetComponent<HealthAndDamage>();
            if (!h.connector.Character.isCharacter) return;
            h.isHidden = true;
        }
    }

    void OnTriggerExit(Collider collider)
    {
        if (collider.tag == "Player")
        {
            HealthAndDamage h = collider.GetComponent<HealthAndDamage>();
            if (!h.connector.Character.isCharacter) return;
            h.isHidden = false;
        }
    }

}
