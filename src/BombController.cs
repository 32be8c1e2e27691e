/*
 * Runs one bomb's life. SetBomb records the owner and the mode, Throw pushes the rigidbody
 * forward, and a sticky bomb fixes itself to the first non-owner body it hits. A trigger volume
 * tracks enemy HealthAndDamage components. Detonate damages every tracked enemy and deactivates
 * the object, and OnDisable then resets all state for the next use.
 */
using UnityEngine;
using System.Collections.Generic;

public class BombController : MonoBehaviour {

    /// <summary>
    /// -1 is the unset team; while it stays, any player whose team is not -1 counts as an enemy.
    /// </summary>
    private int ownerTeam = -1;
    private Rigidbody ownerRigidbody;

    private Rigidbody myRigidbody;

    public bool isSticky;
    public bool canDetonate;

    public float strength = 5f;

    int bombDamage = 100;

    /// <summary>
    /// Holds one entry per enemy trigger entry; Detonate damages each entry, and OnTriggerExit
    /// removes one matching entry.
    /// </summary>
    List<HealthAndDamage> allEnemiesInRadius = new List<HealthAndDamage>();

    private bool inExplosion;

	public void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
			HealthAndDamage health = other.GetComponent<HealthAndDamage>();

            if(health != null && health.myTeam != ownerTeam)
            {
                allEnemiesInRadius.Add(health);
                Debug.LogError("Dodajem u bomb listu: " + health.playerName);
                // Without canDetonate, the first enemy to enter starts a one-second fuse, and
                // inExplosion stops later entries from scheduling more Detonate calls; with
                // canDetonate set, Detonate has to be called from elsewhere.
                if (!canDetonate && !inExplosion)
                {
                    inExplosion = true;
                    Invoke("Detonate", 1);
                }
				return;				
			}
		}
	}

	public void OnTriggerExit(Collider other)
	{
		if(other.tag == "Player")
		{
			HealthAndDamage health = other.GetComponent<HealthAndDamage>();

			if(health != null && health.myTeam != ownerTeam)
			{
				allEnemiesInRadius.Remove(health);
                Debug.LogError("Brisem iz bomb liste: " + health.playerName);

			}
		}
	}

	public void OnCollisionEnter(Collision collision)
	{	
		if(isSticky)
		{
			if(collision.rigidbody != null)
			{
				// Only one joint is made: once myJoint exists, later hits are ignored until
				// OnDisable destroys it.
				if(collision.rigidbody != ownerRigidbody && myJoint == null)
                {
                    myJoint = gameObject.AddComponent<FixedJoint>();
                    myJoint.connectedBody = collision.rigidbody;
                    Debug.LogError("ima rigidbody, kacim se na: " + collision.transform.name);
                }
			}
			else
			{
                Debug.LogError("rigidbody je null");

			}
		}
	}

	public void OnEnable()
	{
		myRigidbody = GetComponent<Rigidbody>();
	}

	public void OnDisable()
	{
		isSticky = false;
		canDetonate = false;
		ownerRigidbody = null;
		ownerTeam = -1;
		// A new empty list replaces the old one, so a reused bomb starts with no enemies.
		allEnemiesInRadius = new List<HealthAndDamage>();
        inExplosion = false;

        if (myJoint != null)
        {
            myJoint.connectedBody = null;
            Destroy(myJoint);
        }
    }

	public void SetBomb(Rigidbody ownerRigidbody, int ownerTeam, bool sticky, bool canDetonate)
	{
		this.ownerRigidbody = ownerRigidbody;
		this.ownerTeam = ownerTeam;
		this.isSticky = sticky;
		this.canDetonate = canDetonate;
	
	}

    FixedJoint myJoint;

	public void Detonate()
	{
		for(int i = 0; i < allEnemiesInRadius.Count; i++)
		{
			// Example: an enemy with 150 health drops to 50 from the fixed 100 damage.
			allEnemiesInRadius[i].Health -= bombDamage;
		}
        Debug.LogError("Detoniram");

        // Deactivating runs OnDisable, which clears the list, the joint and the settings.
        gameObject.SetActive(false);
	}

	public void Throw()
	{
        Debug.LogError("Bacam bombu :D");

        // With the default strength of 5, the force is (0, 0, 5) along world z; myRigidbody is set
        // in OnEnable, so the object must have been enabled first.
        myRigidbody.AddForce(new Vector3(0, 0, 1 * strength));
	}

    public void InvokeMe()
    {
        Invoke("Throw", .5f);
    }
}
