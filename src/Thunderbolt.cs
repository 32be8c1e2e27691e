using UnityEngine;

/// <summary>
/// One electric bolt from a weapon tip (Tesla, force lightning, thunder sword) to one enemy. The
/// shooter keeps a pool of these, one per enemy in range; SetEnemy shows the bolt for a moment,
/// aimed by the Lightning beams under it, and on the shooting peer deals the gun's damage.
/// </summary>
public class Thunderbolt : MonoBehaviour
{
    /// <summary>
    /// How long one shot's bolt stays visible.
    /// </summary>
    public float boltDuration = 0.3f;

    private Lightning[] beams;

    /// <summary>
    /// Shows the bolt on enemy. makeDamage is true on the peer that fired (it applies the damage
    /// and credits the owner), false on remote copies that only draw it.
    /// </summary>
    public void SetEnemy(GameObject enemy, GunClass gun, bool makeDamage)
    {
        if (enemy == null)
        {
            return;
        }

        gameObject.SetActive(true);
        if (beams == null)
        {
            beams = GetComponentsInChildren<Lightning>(true);
        }
        for (int i = 0; i < beams.Length; i++)
        {
            beams[i].target = enemy.transform;
        }

        CancelInvoke("HideBolt");
        Invoke("HideBolt", boltDuration);

        if (makeDamage && gun != null)
        {
            DamageEnemy(enemy, gun);
        }
    }

    /// <summary>
    /// The same rule as the other damage paths: outside deathmatch a teammate takes nothing, a
    /// bodyguard is told to defend, and single player uses the single-player hit.
    /// </summary>
    private void DamageEnemy(GameObject enemy, GunClass gun)
    {
        CharConnector owner = GetComponentInParent<CharConnector>();
        HealthAndDamage target = enemy.GetComponent<HealthAndDamage>();
        if (owner == null || target == null)
        {
            return;
        }

        if (!Constants.DEATHMACH && owner.hDamage != null && target.myTeam == owner.hDamage.myTeam)
        {
            return;
        }

        if (owner.MyGuardCharConnector)
        {
            if (target.connector == owner.MyGuardCharConnector)
            {
                return;
            }
            owner.MyGuardCharConnector.ExecuteDeffend(target.networkViewID);
        }

        target.myAttacker = owner.transform.name;
        if (Constants.IS_SINGLE_PLAYER)
        {
            target.JustHitedSinglePlayer(gun.Damage, 0);
        }
        else
        {
            string ownerViewID = owner.GetComponent<NetworkView>().viewID.ToString();
            target.JustHited(gun.Damage, owner.gManager.GetHited(owner.transform, enemy.transform), ownerViewID);
        }
    }

    private void HideBolt()
    {
        if (beams != null)
        {
            for (int i = 0; i < beams.Length; i++)
            {
                beams[i].target = null;
            }
        }
        gameObject.SetActive(false);
    }
}
