/*
 * Drives one enemy: each frame Update measures the distance to the player and turns toward it.
 * Unless the game is in the shop or paused, it then either chases with the NavMeshAgent or
 * attacks. Start must run first, because it finds the GameManager, the Player-tagged transform and
 * the agent, then equips one random gun. The ISeeYou coroutine is started from outside and keeps
 * the line-of-sight flag that ranged attacks need. Attacks are throttled by attackTime: ranged
 * hits go through a raycast and a GetDamaged message to the player, and melee attacks play the
 * Attack clip.
 */
using UnityEngine;
using System.Collections;

public class EnemyAI : MonoBehaviour
{

	Vector3 moveDirection = Vector3.zero;
	
	//movement
	private float lookAtDistance = 25.0f;
	private float chaseRange = 8.0f;
	private float moveSpeed = 8.0f;
	private float damping = 6.0f;
	
	private float attackFromMelee = 2.0f;
	private float attackFromRange = 11.0f;
	
	//attack
	private int meleeAttackRepeatTime = 1;
	private int rangeAttackRepeatTime = 1;
	public int damage = 10;
	
	//optimization
	private GameManager gManager;
	private EnemyHp enemyHp;
	public NavMeshAgent agent;
	public bool range;
	private RaycastHit hit;
	public GameObject sparcleEffect;
	
	public GameObject Glock;
	public GameObject Sword;
	public GameObject Blaster;
	public GameObject Lightsaber;
	
	private GameObject randgeWeapon;
	private GameObject meleWeapon;
	
	public GameObject onlyWeapon;
	
	//components
	[HideInInspector]
	public Transform player;
	
	public bool destroyed = false;
	
	private bool inAnimation = false;
	
	private bool ifOnlyOneShootFromDistance;
	
	public float distancePlayer;
	
	private bool iSeeYou;
	
	private float attackTime;
	
	private Animator anim;
	
	void Start ()
	{
		if (gManager == null)
		{
			gManager = FindObjectOfType(typeof(GameManager)) as GameManager;
		}
		// Time.deltaTime is a small value here, so the first attack can fire as soon as Time.time
		// passes it.
		attackTime = Time.deltaTime;
        player = GameObject.FindGameObjectWithTag("Player").transform;
		enemyHp = GetComponent<EnemyHp>();
		agent = GetComponent<NavMeshAgent>();
		
		SetInitialWeapon();
	}
	
	void Update()
	{
		
		if ( !destroyed && !gManager.iAmDead )
		{
			distancePlayer = Vector3.Distance(player.position,transform.position);
			// Both ranges are rebuilt every frame as distance plus 2, so the distance test below
			// and the melee chase test always pass on distance, and only the other flags decide.
			// Values set by ApplyDamage are overwritten here.
			chaseRange = distancePlayer + 2;
			lookAtDistance = distancePlayer + 2;
			if (distancePlayer < lookAtDistance && !destroyed && !gManager.iAmDead && !inAnimation) 
			{
					LookAt ();
			}
			// Attack and chase logic runs only outside the shop and when not paused; the block
			// below stops the agent in the shop or paused states.
			if (!gManager.inShop && Constants.PAUSED == false)
			{
				if ( Helpers.DataCont.onlyOneWeapon )
				{
					if (range)
					{
						// Ranged enemies stop and fire only within 11 units and while ISeeYou has
						// reported a clear line to the player; otherwise the agent is resumed and
						// sent after the player.
						if (distancePlayer < attackFromRange && iSeeYou)
						{
							if (!destroyed && !gManager.iAmDead)
							{
								// Stop nav mesh agent
								agent.Stop(true);
								LookAt ();
								Attack ();
							}
						}
						else if (distancePlayer > attackFromRange || !iSeeYou)
						{
							if (!destroyed && !gManager.iAmDead && !inAnimation)
							{
							// Resume the nav mesh agent
								agent.Stop(false);
								Chase();
							}
						}
					}
					else
					{
						// Melee enemies attack inside 2 units; the agent is not stopped in this
						// branch.
						if (distancePlayer < attackFromMelee)
						{
							if (!destroyed && !gManager.iAmDead)
							{
								Attack ();
							}
						} 
						else if (distancePlayer < chaseRange && !destroyed && !gManager.iAmDead && !inAnimation)
						{
							Chase();
						}
					}
				}
				else
				{
					if (distancePlayer < attackFromMelee)
					{
						if (!destroyed && !gManager.iAmDead)
						{
							Attack ();
						}
					} 
					else if (distancePlayer < chaseRange && !destroyed && !gManager.iAmDead && !inAnimation)
					{
						Chase();
					}
				}
			}
			
			// This check sits after the attack block so that the shop or pause halts the agent
			// even though that block was skipped.
			if (gManager.inShop || Constants.PAUSED)
			{
					// Stop nav mesh agent
					agent.Stop(true);
			}
		}
		else
		{
			// A destroyed enemy or a dead player keeps the agent stopped on every frame.
			agent.Stop(true);
		}
	}
	
	/// <summary>
	/// Picks a random entry of allGunsAvailable, loads its prefab from Resources and parents the
	/// instance beside the Glock model. An empty list makes the indexing throw, since
	/// Random.Range(0, 0) returns 0. It also sets the shared onlyOneWeapon flag, which sends Update
	/// and Attack into their single-weapon branches.
	/// </summary>
	private void SetInitialWeapon()
	{
		int randomGunPos = UnityEngine.Random.Range(0, Helpers.DataCont.allGunsAvailable.Count);
		GunClass TheGun = Helpers.DataCont.allGunsAvailable[randomGunPos];
		GameObject gunPrefab = (GameObject)Resources.Load(TheGun.PathToPrefab);
		onlyWeapon = (GameObject)Instantiate(gunPrefab);
		onlyWeapon.transform.parent = Glock.transform.parent;
		damage = TheGun.Damage;
		
		Helpers.DataCont.onlyOneWeapon = true;
		
		// Every non-knife gun is treated as ranged and takes the Glock's local pose; a knife takes
		// the Lightsaber's pose and fights in melee.
		if ( TheGun.Type != GunType.Knife )
		{
			ifOnlyOneShootFromDistance = true;
			onlyWeapon.transform.localPosition = Glock.transform.localPosition;
			onlyWeapon.transform.localRotation = Glock.transform.localRotation;
			range = true;
		}
		else
		{
			ifOnlyOneShootFromDistance = false;
			onlyWeapon.transform.localPosition = Lightsaber.transform.localPosition;
			onlyWeapon.transform.localRotation = Lightsaber.transform.localRotation;
			range = false;
		}
		
		Transform parent = Glock.transform.parent;
		int myChildrenCount = parent.childCount;
		// Hides every child under the weapon parent, the new instance included, then shows only
		// the new one.
		for (int i = (myChildrenCount - 1); i >= 0; i--)
		{
			parent.GetChild(i).gameObject.SetActive(false);
		}
		onlyWeapon.SetActive(true);
	}
	
	void LookAt ()
	{
		// Zeroing the x and z quaternion parts keeps the turn roughly about the vertical axis.
		// Slerp moves a fraction of the way each frame: at 60 fps, 0.0167 × 6 ≈ 0.1, so about 10%
		// of the remaining angle.
		Quaternion rotation = Quaternion.LookRotation (player.position - transform.position);
		rotation.x = 0.0f;
		rotation.z = 0.0f;
		transform.rotation = Quaternion.Slerp (transform.rotation, rotation, Time.deltaTime * damping);
	}
	
	void Chase()
	{
		GetComponent<Animation>().Play("Walk");
		agent.SetDestination(player.position);
	}
	
	/// <summary>
	/// Every half second, casts a ray toward the player and sets iSeeYou to whether the first thing
	/// hit is tagged Player. A ray that hits nothing within 100 units leaves the flag unchanged.
	/// The loop runs until destroyed becomes true.
	/// </summary>
	IEnumerator ISeeYou()
	{
		while (!destroyed)
		{
			yield return new WaitForSeconds (0.5f);
			
			// Mask of all layers except layer 2.
			int layerMask = 1 << 2;
  			layerMask = ~layerMask;
			
			Vector3 rayDirection = player.position - transform.position;
			
			if ( Physics.Raycast (transform.position, rayDirection, out hit, 100, layerMask) )
			{
				if (hit.transform.tag == "Player")
				{
					if ( !iSeeYou )
					{
						iSeeYou = true;
					}
				}
				else
				{
					if (iSeeYou)
						iSeeYou = false;
				}
			}
		}
	}
	
	/// <summary>
	/// Each attack fires only once Time.time has passed attackTime, then pushes attackTime forward
	/// by the repeat time; for example, a shot at 5.3 s with a repeat of 1 allows the next one
	/// after 6.3 s.
	/// </summary>
	void Attack()
	{
		if (!Helpers.DataCont.onlyOneWeapon)
		{
				if (range && distancePlayer > 2)
				{
					meleWeapon.SetActive(false);
					randgeWeapon.SetActive(true);
					if ( Time.time > attackTime ) 
					{
						// Important - reset time so this doesn't execute every frame
						ShootRay();
						// time till next attack in seconds
						attackTime = Time.time + rangeAttackRepeatTime;
		                AttackSound(false);
					}
				}
				else
				{
					randgeWeapon.SetActive(false);
					meleWeapon.SetActive(true);
					if ( Time.time > attackTime )
		        	{
						StartCoroutine(DoAnimation("Attack"));
						// Important - reset time so this doesn't execute every frame
						attackTime = Time.time + meleeAttackRepeatTime;
					}
	    			}
		}
		else
		{
			if ( Time.time > attackTime )
			{
				// ifOnlyOneShootFromDistance matches range as set by SetInitialWeapon.
				if ( ifOnlyOneShootFromDistance )
				{
					ShootRay();
					// Important - reset time so this doesn't execute every frame
					attackTime = Time.time + rangeAttackRepeatTime;
	                AttackSound(false);
				}
				else
				{
					// Melee attacks only play the animation; no damage call is made here.
					StartCoroutine(DoAnimation("Attack"));
					// Important - reset time so this doesn't execute every frame
					attackTime = Time.time + meleeAttackRepeatTime;
				}
			}
		}
	}
	
	void ShootRay()
    {
    		// The effect is shown for 0.15 s through Invoke. The ray uses the same mask and
    		// 100-unit limit as ISeeYou, and damage is dealt only if the first hit is tagged
    		// Player.
    		sparcleEffect.SetActive(true);
			Invoke("StopSparcleEffect", 0.15f);
		int layerMask = 1 << 2;
		layerMask = ~layerMask;
		
		Vector3 rayDirection = player.position - transform.position;
		
		if ( Physics.Raycast (transform.position, rayDirection, out hit, 100, layerMask) )
		{
			if (hit.transform.tag == "Player")
			{
				HitEnemy();
			}
		}
    }
	
	void StopSparcleEffect ()
	{
		// CancelInvoke drops any other pending call of this method, so a single call turns the
		// effect off.
		CancelInvoke("StopSparcleEffect");
		sparcleEffect.SetActive(false);
	}
	
	public void HitEnemy()
	{
		// Sends the damage and the GetHited result as a two-element array to the player's
		// GetDamaged receiver. GetHited is called even when the health check below fails, and
		// DontRequireReceiver avoids an error if no component handles the message.
		object[] data = new object[2];
        data[0] = (int) damage;
        data[1] = gManager.GetHited( transform, Helpers.GetShooter().transform );
		if ( ((Transform) player).GetComponent<HealthAndDamage>().Health > 0 && !gManager.iAmDead )
		{
			((Transform) player).SendMessage ("GetDamaged", data, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// chaseRange and lookAtDistance are recomputed in the next Update while the enemy is active,
	/// so only the moveSpeed increase lasts.
	/// </summary>
	public void ApplyDamage () {
		moveSpeed += 0.2f;
		lookAtDistance = 25.0f;
		chaseRange = chaseRange + 4;
	}
	
	public void ResetMe ()
	{
			// Rewinds the Death, Attack and Walk clips and clears destroyed, which lets Update
			// drive the enemy again.
			GetComponent<Animation>().Stop();
			GetComponent<Animation>()["Death"].time = 0f;
			GetComponent<Animation>()["Attack"].time = 0f;
			GetComponent<Animation>()["Walk"].time = 0f;
			destroyed = false;
			moveSpeed = 5.0f;
			inAnimation = false;
	}
	
	/// <summary>
	/// Unity also calls a method named Reset in the editor when the component is added or reset.
	/// </summary>
	public void Reset ()
	{
		moveSpeed = 5.0f;
		inAnimation = false;
	}
	
	IEnumerator DoAnimation(string animationName)
	{
		GetComponent<Animation>().Play(animationName);
		// inAnimation is cleared only after the clip's full length.
		yield return new WaitForSeconds( GetComponent<Animation>()[animationName].length );
		inAnimation = false;
	}
	
	void AttackSound(bool melee)
	{
		GetComponent<AudioSource>().volume = gManager.cAudio.SoundEffects;
		if ( melee )
		{
			// Range(0, 4) yields 0 to 3, one per case, so the default branch is only a fallback.
			int Random2 = UnityEngine.Random.Range(0, 4);
			
            switch (Random2)
            {
                case 0: GetComponent<AudioSource>().clip = Resources.Load("Audio/Kripovi/Zombie1", typeof(AudioClip)) as AudioClip;
                    break;
                case 1: GetComponent<AudioSource>().clip = Resources.Load("Audio/Kripovi/Zombie2", typeof(AudioClip)) as AudioClip;
                    break;
                case 2: GetComponent<AudioSource>().clip = Resources.Load("Audio/Kripovi/Zombie3", typeof(AudioClip)) as AudioClip;
                    break;
                case 3: GetComponent<AudioSource>().clip = Resources.Load("Audio/Kripovi/Zombie4", typeof(AudioClip)) as AudioClip;
                    break;
                default: GetComponent<AudioSource>().clip = Resources.Load("Audio/Kripovi/Zombie1", typeof(AudioClip)) as AudioClip;
                    break;
			}
		}
		else
		{
			GetComponent<AudioSource>().clip = Resources.Load ("Audio/muzika/Glock", typeof(AudioClip)) as AudioClip;
		}
		// Plays at the volume set above from the game manager's sound-effects setting.
		GetComponent<AudioSource>().PlayOneShot(gameObject.GetComponent<AudioSource>().clip);
	}
}
