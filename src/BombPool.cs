using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The scene's pool of thrown projectiles: grenades, elemental balls, dynamite, eggs and
/// snowballs. Each entry pairs the gun that throws it with its projectile prefab (a WeaponBehaviour
/// with a Rigidbody). Projectiles are reused once they have switched themselves off, and every peer
/// throws its own local copy.
/// </summary>
public class BombPool : MonoBehaviour
{
    [System.Serializable]
    public class Throwable
    {
        public int gunID;
        public GameObject prefab;
    }

    /// <summary>
    /// The throwable ID is the index into this table.
    /// </summary>
    public Throwable[] throwables = new Throwable[0];

    /// <summary>
    /// Horizontal speed of a throw; the flight time and the arc follow from it.
    /// </summary>
    public float throwSpeed = 20f;

    // Distance thrown when the aim ray found no target point, and the fuse of projectiles that
    // carry an Explosive.
    private const float defaultThrowDistance = 20f;
    private const float explosiveFuseTime = 3f;

    private List<GameObject>[] pools;
    private readonly Dictionary<GameObject, Vector3> targets = new Dictionary<GameObject, Vector3>();

    /// <summary>
    /// The pool index for a gun, or -1 when the gun throws nothing.
    /// </summary>
    public int GetThrowableID(int gunID)
    {
        for (int i = 0; i < throwables.Length; i++)
        {
            if (throwables[i] != null && throwables[i].gunID == gunID && throwables[i].prefab != null)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Takes a free projectile of the given kind, or makes a new one, and places it at position
    /// facing eulerAngles. target is where it should land (Vector3.zero when the aim hit nothing).
    /// The projectile stays inactive until SetupAndShootLocal. Returns null for an unknown ID.
    /// The owner's view ID and the egg skin are not needed here: the owner comes with the
    /// connector and the skin is set when shooting.
    /// </summary>
    public GameObject GetBomb(int throwableID, Vector3 position, Vector3 eulerAngles, Vector3 target, string ownerViewID, int eggSkinIndex)
    {
        if (throwableID < 0 || throwableID >= throwables.Length || throwables[throwableID] == null || throwables[throwableID].prefab == null)
        {
            return null;
        }
        if (pools == null || pools.Length != throwables.Length)
        {
            pools = new List<GameObject>[throwables.Length];
        }
        if (pools[throwableID] == null)
        {
            pools[throwableID] = new List<GameObject>();
        }

        List<GameObject> pool = pools[throwableID];
        pool.RemoveAll(go => go == null);

        GameObject bomb = null;
        for (int i = 0; i < pool.Count; i++)
        {
            if (!pool[i].activeSelf)
            {
                bomb = pool[i];
                break;
            }
        }
        if (bomb == null)
        {
            GameObject prefab = throwables[throwableID].prefab;
            bomb = (GameObject)Instantiate(prefab, position, Quaternion.Euler(eulerAngles));
            // The blast code tells projectiles apart by name, so the clone keeps the prefab's.
            bomb.name = prefab.name;
            bomb.SetActive(false);
            bomb.transform.parent = transform;
            pool.Add(bomb);
        }

        bomb.transform.position = position;
        bomb.transform.rotation = Quaternion.Euler(eulerAngles);
        if (target == Vector3.zero)
        {
            target = position + bomb.transform.forward * defaultThrowDistance;
        }
        targets[bomb] = target;
        return bomb;
    }

    /// <summary>
    /// Gives the projectile its thrower, the egg its colour, arms an explosive, switches it on and
    /// throws it in an arc that lands on the target taken in GetBomb.
    /// </summary>
    public void SetupAndShootLocal(GameObject bomb, int weaponType, int eggSkinIndex, CharConnector connector)
    {
        if (bomb == null)
        {
            return;
        }

        WeaponBehaviour weapon = bomb.GetComponent<WeaponBehaviour>();
        if (weapon != null)
        {
            weapon.SetAnimController(connector);
        }

        if ((WeaponBehaviour.WeaponType)weaponType == WeaponBehaviour.WeaponType.egg && connector != null && connector.gManager != null)
        {
            MeshRenderer eggRenderer = bomb.GetComponentInChildren<MeshRenderer>(true);
            if (eggRenderer != null)
            {
                eggRenderer.material = connector.gManager.RandomEggMaterial(eggSkinIndex);
            }
        }

        bomb.SetActive(true);

        Explosive explosive = bomb.GetComponent<Explosive>();
        if (explosive != null && connector != null && connector.GunSelected != null)
        {
            int team = (connector.hDamage != null) ? connector.hDamage.myTeam : 0;
            explosive.InitExplosive(connector, team, Explosive.ExplosiveType.Timer, connector.GunSelected.Damage, connector.transform.name, explosiveFuseTime);
        }

        Vector3 target;
        if (!targets.TryGetValue(bomb, out target))
        {
            target = bomb.transform.position + bomb.transform.forward * defaultThrowDistance;
        }
        targets.Remove(bomb);

        Rigidbody body = bomb.GetComponent<Rigidbody>();
        if (body != null)
        {
            body.isKinematic = false;
            body.useGravity = true;
            body.angularVelocity = Vector3.zero;
            body.velocity = ThrowVelocity(bomb.transform.position, target);
        }
    }

    /// <summary>
    /// The start velocity that reaches target under gravity, flying at throwSpeed horizontally.
    /// </summary>
    private Vector3 ThrowVelocity(Vector3 from, Vector3 to)
    {
        Vector3 delta = to - from;
        float horizontal = new Vector3(delta.x, 0f, delta.z).magnitude;
        float flightTime = Mathf.Max(horizontal / throwSpeed, 0.1f);
        return delta / flightTime - 0.5f * Physics.gravity * flightTime;
    }
}
