/*
 * Passes knife-hit calls to the CharConnector on this object's root, which is looked up on first
 * use and then cached: KnifeHit calls MakeDamageWithDamage and KnifeHitWithParticles calls
 * HitByMelee.
 */
using UnityEngine;

public class AvatarAI : MonoBehaviour
{

    CharConnector connector;

    public void KnifeHit()
    {
        if (connector == null)
        {
            connector = transform.root.GetComponent<CharConnector>();
        }
        connector.MakeDamageWithDamage();
    }

    public void KnifeHitWithParticles()
    {
        if (connector == null)
        {
            connector = transform.root.GetComponent<CharConnector>();
        }

        connector.HitByMelee();
    }


}
