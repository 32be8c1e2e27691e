/*
 * Explosive barrel that tracks which players, enemies and other barrels are inside its sphere
 * trigger. When BlowBarrel is invoked, it plays its effects, pushes and damages each player, kills
 * each enemy, and deactivates its parent object 0.3 seconds later. Start caches the barrel's
 * position, which is the point all pushes are measured from.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(SphereCollider))]
[RequireComponent(typeof(Rigidbody))]

public class FuelBarrel : MonoBehaviour {
	
	private GameObject ParticleExplosion;
	
	private SphereCollider coll;
	
	private Vector3 BarrelPos;
	
	private float explosionRadius;
	public float explosionForce;
    public int explosionDamage;

    /// <summary>
    /// Players and enemies are added on enter and taken off on exit; barrels are added while they
    /// stay in range. The whole list is cleared when the barrel is disabled.
    /// </summary>
    public List<GameObject> inTrigger = new List<GameObject>();

    private string killName = "Fuel Barrel";
	
	// Use this for initialization
	void Start () {
		 coll = GetComponent<SphereCollider>();
		 explosionRadius = coll.radius;
		 // Captured once, so if the barrel moves after Start, pushes are still measured from this
		 // point.
		 BarrelPos = transform.position;
	}
	
	// Update is called once per frame
	void Update () 
    {
    }


    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") || other.CompareTag("Enemy"))
        {
            if (!inTrigger.Contains(other.gameObject))
            {
                inTrigger.Add(other.gameObject);
            }
        }
    }


    public void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Barrel"))
        {
            if (!inTrigger.Contains(other.gameObject))
            {
                inTrigger.Add(other.gameObject);
            }
        }
    }

    public void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player") || other.CompareTag("Enemy"))
        {
            inTrigger.Remove(other.gameObject);
        }
    }

    void OnDisable()
    {
        inTrigger.Clear();
    }

    [RPC]
    public void BlowBarrel()
    {
        //code for particle and effects
        ParticleSystem[] tempParticleBoom = transform.GetChild(0).GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < tempParticleBoom.Length; i++)
        {
            tempParticleBoom[i].Play();
        }
        // Drops entries for objects destroyed since they entered, so the loop below does not touch
        // them.
        inTrigger.RemoveAll(g => g == null);
        if (inTrigger.Count > 0)
        {
            for (int i = 0; i < inTrigger.Count; i++)
            {
                if (inTrigger[i].CompareTag("Player"))
                {
                    // Players whose motor is disabled are pushed by enabling the motor and
                    // controller for 1.5 seconds. On that path the damage always goes through
                    // HealthAndDamage, even in single player.
                    if (inTrigger[i].GetComponent<CharacterMotorCS>().enabled)
                    {
                        BlowCC(inTrigger[i]);
                        if (!Constants.IS_SINGLE_PLAYER)
                            inTrigger[i].GetComponent<HealthAndDamage>().GetDamagedEnviroment(explosionDamage, killName, string.Empty);
                        else
                            inTrigger[i].GetComponent<PlayerHealth>().GetDamagedEnvirement(explosionDamage);
                    }
                    else
                    {
                        inTrigger[i].GetComponent<CharacterMotorCS>().enabled = true;
                        inTrigger[i].GetComponent<CharacterController>().enabled = true;
                        BlowCC(inTrigger[i]);
                        inTrigger[i].GetComponent<HealthAndDamage>().GetDamagedEnviroment(explosionDamage, killName, string.Empty);
                        // The coroutine runs on the player's motor rather than on this barrel, so
                        // it keeps going after the barrel's parent is deactivated.
                        inTrigger[i].GetComponent<CharacterMotorCS>().StartCoroutine(ResetCsCMotor(inTrigger[i]));
                    }
                }
                else
                {
                    // Nearby barrels are skipped, so this call does not set them off.
                    if (inTrigger[i].CompareTag("Barrel"))
                    {
                        continue;
                    }
                    else
                    {
                        // Any other entry is an Enemy-tagged object, since only players, enemies
                        // and barrels are ever added.
                        inTrigger[i].GetComponent<EnemyHp>().DeathByLava();
                    }
                    
                }
            }
        }

        Invoke("SetInactive", 0.3f);
    }


    void SetInactive()
    {
        transform.parent.gameObject.SetActive(false);
    }

    private IEnumerator ResetCsCMotor(GameObject g)
    {
        yield return new WaitForSeconds(1.5f);
        g.GetComponent<CharacterMotorCS>().enabled = false;
        g.GetComponent<CharacterController>().enabled = false;
    }

    void BlowCC(GameObject rb)
    {
        Vector3 pl = rb.transform.position;

        Vector3 dir = BarrelPos - pl;

        float distance = dir.magnitude;
        Vector3 dirNormalized = (dir / distance);

        // Push strength falls off as 10 over distance: at 2 units with explosionForce 5, 10/2 = 5
        // and 5 × 5 = 25, applied along the direction from the barrel to the target.
        float tempBlowPower = (10 / distance);

        float finalBlow = (tempBlowPower * explosionForce);

        rb.GetComponent<CharacterMotorCS>().AddImpact(-dirNormalized, finalBlow);
    }

    /// <summary>
    /// Computes the same push as BlowCC.
    /// </summary>
    void BlowAI(GameObject rb)
    {
        Vector3 pl = rb.transform.position;

        Vector3 dir = BarrelPos - pl;

        float distance = dir.magnitude;
        Vector3 dirNormalized = (dir / distance);

        float tempBlowPower = (10 / distance);

        float finalBlow = (tempBlowPower * explosionForce);

        rb.GetComponent<CharacterMotorCS>().AddImpact(-dirNormalized, finalBlow);
    }

}
