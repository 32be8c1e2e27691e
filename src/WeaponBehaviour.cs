/*
 * Runs one projectile or thrown weapon through its life, with the weaponType field choosing the
 * branch in each method. Start builds a reusable explosion object and caches a collider size;
 * OnEnable sets auto-shutdown timers for some elemental kinds; the trigger and collision callbacks
 * deal damage or turn elemental bullets into lingering damage zones; TurnOff and StopUpdate
 * deactivate the object rather than destroy it. SetAnimController must be called before any hit
 * counts, because OnTriggerEnter returns at once while charController is null. Earth and water
 * zones push players upward and keep a list of them so their movement components can be restored
 * when they leave or when ExitSecureWeb runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class WeaponBehaviour : MonoBehaviour
{
	public enum WeaponType
	{
		snowball,
		fragGrenade,
		explodingMine,
		fireBallSword,
		magicBallSword,
		earthSword,
		airSword,
		IceSword,
		thunderSword,
		toxicSword,
		waterSword,
		rocket,
		mineThrower,
		smokeGrenade,
		poisonGrenade,
		geysirGrenade,
		airGrenade,
		egg,
		redDynamite,
		purpleDynamite,
		blueDynamite,
		threeBlueDynamite,
		greenDynamite,
		yellowDynamite,
	}
	
	#region Encapsulation
	/// <summary>
	/// Players caught by an earth or water zone. OnTriggerEnter adds them without checking for
	/// duplicates, OnTriggerExit removes one entry at a time, and ExitSecureWeb walks the list
	/// without clearing it.
	/// </summary>
	private List<GameObject> PlayersInvolved = new List<GameObject>();

	public GameObject explosionPrefab;

	/// <summary>
	/// Owning character, set through SetAnimController. It identifies colliders to ignore and
	/// supplies the damage of its selected gun.
	/// </summary>
	private CharConnector charController;

	private GameObject explosion;
	private GameObject partikliExplozija;
	private GameObject partikliDim;
	private GameObject partikliKomadici;
	
	public bool force = false;
	/// <summary>
	/// Switched on or off together by SetEnviroLocal.
	/// </summary>
	public GameObject[] allEnviromental;
	
	#endregion

	void Start ()
	{
		// Caches the first child's collider size for earth and water elemental bullets. TurnOff
		// later shrinks that collider to zero and Detonate restores it from this value, so the
		// cache has to be taken before any TurnOff runs.
		if (weaponType == WeaponType.earthSword || weaponType == WeaponType.waterSword) {
			if (gameObject.CompareTag ("Elemental Bullet")) {
				collSizeElementalGejzir = transform.GetChild (0).GetComponent<BoxCollider> ().size;
			}
		}
		// The explosion object is created once per object and parented to it so that it moves with
		// it until a fire or magic ball hit leaves it at the impact point. Its blast, smoke and
		// debris children start inactive and are only looked up if present.
		if (explosion == null)
		{
			explosion = (GameObject)Instantiate(explosionPrefab, transform.position, transform.rotation);
			
			explosion.transform.parent = transform;
			explosion.SetActive(false);
			if(explosion.transform.FindChild("blast") != null)
			{
				partikliExplozija = explosion.transform.FindChild("blast").gameObject;
				partikliExplozija.SetActive(false);
			}
			if(explosion.transform.FindChild("dim") != null)
			{
				partikliDim = explosion.transform.FindChild("dim").gameObject;
				partikliDim.SetActive(false);
			}
			if(explosion.transform.FindChild("trunje") != null)
			{
				partikliKomadici = explosion.transform.FindChild("trunje").gameObject;
				partikliKomadici.SetActive(false);
			}
		}
		if(weaponType == WeaponType.rocket)
		{
			// Reading gameObject throws if the rocket has no child with this name, so rocket
			// prefabs must include it.
			tragRakete = transform.FindChild("dim rakete").gameObject;
		}
	}

	/// <summary>
	/// Must be called before the projectile can hit anything; until then OnTriggerEnter ignores
	/// every contact.
	/// </summary>
	public void SetAnimController(CharConnector animCtrl)
	{
		charController = animCtrl;
	}

	void OnEnable ()
	{
		// Schedules a TurnOff for elemental bullets: 6 seconds for fire and magic balls, 10 for
		// air and toxic. CancelInvoke runs first so that enabling the object again restarts the
		// timer instead of stacking a second call.
		switch(weaponType)
		{
		case WeaponType.fireBallSword:
			if(transform.tag == "Elemental Bullet")
			{
				CancelInvoke("TurnOff");
				Invoke("TurnOff", 6f);
			}
			break;
		case WeaponType.magicBallSword:
			if(transform.tag == "Elemental Bullet")
			{
				CancelInvoke("TurnOff");
				Invoke("TurnOff", 6f);
			}
			break;
		case WeaponType.airSword:
			if(transform.tag == "Elemental Bullet")
			{
				CancelInvoke("TurnOff");
				Invoke("TurnOff", 10f);
			}
			break;
		case WeaponType.toxicSword:
			if(transform.tag == "Elemental Bullet")
			{
				CancelInvoke("TurnOff");
				Invoke("TurnOff", 10f);
			}
			break;
		}
	}

	/// <summary>
	/// Stops the audio, hides the blast, smoke and debris children that exist, turns off gravity
	/// for every kind except the smoke grenade, and deactivates the object. The CancelInvoke drops
	/// any pending repeat of this same method.
	/// </summary>
	private void StopUpdate()
	{
		GetComponent<AudioSource>().Stop();
		CancelInvoke("StopUpdate");
		if(partikliExplozija != null)
		{
			partikliExplozija.SetActive(false);
		}
		if(partikliDim != null)
		{
			partikliDim.SetActive(false);
		}
		if(partikliKomadici != null)
		{
			partikliKomadici.SetActive(false);
		}
		if(weaponType != WeaponType.smokeGrenade)
		{
			GetComponent<Rigidbody>().useGravity = false;
		}
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Turns an elemental bullet into a stationary damage zone. It disables its own collider, stops
	/// it and removes gravity, points it up with a -90 X rotation, and configures an
	/// EnviromentalDamage on its first child with the owner, a kill name, the damage of the owner's
	/// current gun and a 0.5 loop time. Toxic and air stop their particles after 5 seconds and turn
	/// off 1 second later; earth and water turn off at 6 seconds.
	/// </summary>
	void Detonate()
	{
		switch(weaponType)
		{
		case WeaponType.toxicSword:
			if(transform.tag == "Elemental Bullet")
			{
				print("elemental");
				
				gameObject.GetComponent<BoxCollider>().enabled = false;
				gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
				gameObject.GetComponent<Rigidbody>().useGravity = false;
				gameObject.GetComponent<ParticleSystem>().Play();
				gameObject.transform.eulerAngles = new Vector3(-90,0,0);
				// The component is added only if missing. TurnOff destroys it, so the next
				// detonation adds a fresh one.
				if(transform.GetChild(0).GetComponent<EnviromentalDamage>() == null)
				{
					transform.GetChild(0).gameObject.AddComponent<EnviromentalDamage>();
				}
				transform.GetChild(0).GetComponent<EnviromentalDamage>().isSetByPlayer = true;
				transform.GetChild(0).GetComponent<EnviromentalDamage>().PlayerOwner = charController.avatar.transform.root.gameObject;
				transform.GetChild(0).GetComponent<EnviromentalDamage>().killName = EnviromentalDamage.KillName.Toxic;
				// Damage is read when the bullet detonates, from whatever gun the owner has
				// selected at that moment.
				transform.GetChild(0).GetComponent<EnviromentalDamage>().damageDealt = charController.GunSelected.Damage;
				transform.GetChild(0).GetComponent<EnviromentalDamage>().loopTime = 0.5f;
				transform.GetChild(0).GetComponent<BoxCollider>().enabled = true;
				Invoke("StartStoppingParticles", 5f);
			}
			break;
		case WeaponType.airSword:
			if(transform.tag == "Elemental Bullet")
			{
				gameObject.GetComponent<BoxCollider>().enabled = false;
				gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
				gameObject.GetComponent<Rigidbody>().useGravity = false;
				gameObject.transform.eulerAngles = new Vector3(-90,0,0);
				
				gameObject.GetComponent<ParticleSystem>().Play();



				GameObject child = transform.GetChild(0).gameObject;
				if(child.GetComponent<EnviromentalDamage>() == null)
				{
					child.AddComponent<EnviromentalDamage>();
				}
				child.GetComponent<EnviromentalDamage>().isSetByPlayer = true;
				child.GetComponent<EnviromentalDamage>().PlayerOwner = charController.avatar.transform.root.gameObject;
				child.GetComponent<EnviromentalDamage>().killName = EnviromentalDamage.KillName.Fart;
				child.GetComponent<EnviromentalDamage>().damageDealt = charController.GunSelected.Damage;
				child.GetComponent<EnviromentalDamage>().loopTime = 0.5f;
				child.GetComponent<BoxCollider>().enabled = true;
				
				Invoke("StartStoppingParticles", 5f);
			}
			break;
		case WeaponType.earthSword:
			if(transform.tag == "Elemental Bullet")
			{
				gameObject.GetComponent<BoxCollider>().enabled = false;
				gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
				gameObject.GetComponent<Rigidbody>().useGravity = false;
				gameObject.transform.eulerAngles = new Vector3(-90,0,0);

				GameObject SecPart = transform.GetChild(0).gameObject;
				// Earth expects at least three child particle systems under the first child and
				// water at least two; GetChild throws if there are fewer.
				for(int i = 0; i < 3; i++)
				{
					SecPart.transform.GetChild(i).GetComponent<ParticleSystem>().Play();
				}
				if(SecPart.GetComponent<EnviromentalDamage>() == null)
				{
					SecPart.AddComponent<EnviromentalDamage>();
				}
				// Undoes the zero size TurnOff leaves on this collider, so the zone has its full
				// area again.
				SecPart.GetComponent<BoxCollider>().size = collSizeElementalGejzir;
				SecPart.GetComponent<EnviromentalDamage>().isSetByPlayer = true;
				SecPart.GetComponent<EnviromentalDamage>().PlayerOwner = charController.avatar.transform.root.gameObject;
				SecPart.GetComponent<EnviromentalDamage>().killName = EnviromentalDamage.KillName.Earth;
				SecPart.GetComponent<EnviromentalDamage>().damageDealt = charController.GunSelected.Damage;
				SecPart.GetComponent<EnviromentalDamage>().loopTime = 0.5f;
				SecPart.GetComponent<BoxCollider>().enabled = true;
				// OnEnable sets no timer for earth or water, so this is the first TurnOff
				// scheduled for them.
				CancelInvoke("TurnOff");
				Invoke("TurnOff", 6f);
			}
			break;
		case WeaponType.waterSword:
			if(transform.tag == "Elemental Bullet")
			{
				gameObject.GetComponent<BoxCollider>().enabled = false;
				gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
				gameObject.GetComponent<Rigidbody>().useGravity = false;
				gameObject.transform.eulerAngles = new Vector3(-90,0,0);
				
				GameObject SecPart = transform.GetChild(0).gameObject;
				for(int i = 0; i < 2; i++)
				{
					SecPart.transform.GetChild(i).GetComponent<ParticleSystem>().Play();
				}
				if(SecPart.GetComponent<EnviromentalDamage>() == null)
				{
					SecPart.AddComponent<EnviromentalDamage>();
				}
				SecPart.GetComponent<BoxCollider>().size = collSizeElementalGejzir;
				SecPart.GetComponent<EnviromentalDamage>().isSetByPlayer = true;
				SecPart.GetComponent<EnviromentalDamage>().PlayerOwner = charController.avatar.transform.root.gameObject;
				SecPart.GetComponent<EnviromentalDamage>().killName = EnviromentalDamage.KillName.Water;
				SecPart.GetComponent<EnviromentalDamage>().damageDealt = charController.GunSelected.Damage;
				SecPart.GetComponent<EnviromentalDamage>().loopTime = 0.5f;
				SecPart.GetComponent<BoxCollider>().enabled = true;
				CancelInvoke("TurnOff");
				Invoke("TurnOff", 6f);
			}
			break;
		}
	}

	/// <summary>
	/// Stopping the particle system lets particles already emitted fade out; the object is turned
	/// off 1 second later.
	/// </summary>
	private void StartStoppingParticles()
	{
		gameObject.GetComponent<ParticleSystem>().Stop();
		CancelInvoke("TurnOff");
		Invoke("TurnOff", 1f);
	}

	/// <summary>
	/// Shuts down the damage zone: disables the child collider and destroys its EnviromentalDamage.
	/// For earth and water it also releases trapped players and zeroes the collider size, which
	/// Detonate later restores from the cached value. Finally it deactivates the object.
	/// </summary>
	private void TurnOff()
	{
		if(transform.GetChild(0).GetComponent<BoxCollider>() != null)
		{
			transform.GetChild(0).GetComponent<BoxCollider>().enabled = false;
		}
		if(transform.GetChild(0).GetComponent<EnviromentalDamage>() != null)
		{
			Destroy(transform.GetChild(0).GetComponent<EnviromentalDamage>());
		}
		if(weaponType == WeaponType.earthSword || weaponType == WeaponType.waterSword)
		{
			ExitSecureWeb();
			transform.GetChild(0).GetComponent<BoxCollider>().size = Vector3.zero;
		}
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Works in two passes. The first switch runs only for colliders outside the owner's hierarchy:
	/// elemental kinds detonate, and eggs and snowballs damage players. The rocket check and the
	/// second switch are not limited that way: fire and magic balls deal damage and explode, earth
	/// and water record players, and ExplosionPosition is called for every contact.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if(charController == null)
		{
			return;
		}
		if(other.transform.root.gameObject != charController.avatar.transform.root.gameObject)
		{
			switch(weaponType)
			{
			case WeaponType.earthSword:
			case WeaponType.airSword:
			case WeaponType.toxicSword:
			case WeaponType.waterSword:
				if(gameObject.transform.tag == "Elemental Bullet")
				{
					Detonate();
				}
				break;
			case WeaponType.egg:
				charController.WeaponAudio.StartShooting();
				// && binds tighter than ||, so any Player tag qualifies, while a TemeColider tag
				// qualifies only if its CharConnector differs from the owner's.
				if (other.CompareTag("Player") || other.CompareTag("TemeColider") && other.GetComponent<CharConnector>() != charController)
				{
					HealthAndDamage hnd = other.transform.root.GetComponent<HealthAndDamage>();
					if(!Constants.IS_SINGLE_PLAYER)
					{
						// The hit cross is shown only when the shooter returned by
						// Helpers.GetShooter has the same network view ID as this projectile's
						// owner.
						if (Helpers.GetShooter().GetComponent<NetworkView>().viewID.ToString() == charController.GetComponent<NetworkView>().viewID.ToString())
						{
							charController.gManager.ShowHitCrossLocally(other.transform, charController.GunSelected.Damage);
						}
						hnd.myAttacker = charController.gameObject.name;
						hnd.JustHited(charController.GunSelected.Damage, charController.gManager.GetHited(Helpers.GetShooter().transform, other.transform), Helpers.NetViewID);
					}
					else
					{
						hnd.myAttacker = charController.gameObject.name;
						hnd.JustHitedSinglePlayer(charController.GunSelected.Damage, 0);
						
					}
					// The projectile is deactivated only after hitting a qualifying target; other
					// colliders leave it flying.
					gameObject.SetActive(false);
				}
				break;
			case WeaponType.snowball:
				charController.WeaponAudio.StartShooting();
				if (other.CompareTag("Player") || other.CompareTag("TemeColider") && other.GetComponent<CharConnector>() != charController)
				{
					HealthAndDamage hnd = other.transform.root.GetComponent<HealthAndDamage>();
					if(!Constants.IS_SINGLE_PLAYER)
					{
						if (Helpers.GetShooter().GetComponent<NetworkView>().viewID.ToString() == charController.GetComponent<NetworkView>().viewID.ToString())
						{
							charController.gManager.ShowHitCrossLocally(other.transform, charController.GunSelected.Damage);
						}
						hnd.myAttacker = charController.gameObject.name;
						hnd.JustHited(charController.GunSelected.Damage, charController.gManager.GetHited(Helpers.GetShooter().transform, other.transform), Helpers.NetViewID);
					}
					else
					{
						hnd.myAttacker = charController.gameObject.name;
						hnd.JustHitedSinglePlayer(charController.GunSelected.Damage, 0);
						
					}
					gameObject.SetActive(false);
				}
				break;
			}
		}
		// This is outside the owner check, so the trail hides on any trigger contact, including
		// the owner's own colliders.
		if(weaponType == WeaponType.rocket)
		{
			tragRakete.SetActive(false);
		}
		if(charController != null)
		{
			switch(weaponType)
			{
			case WeaponType.fireBallSword:
				if (other.CompareTag("Player") || other.CompareTag("TemeColider") && other.GetComponent<CharConnector>() != charController)
				{
					HealthAndDamage hnd = other.transform.root.GetComponent<HealthAndDamage>();
					if(!Constants.IS_SINGLE_PLAYER)
					{
						if (Helpers.GetShooter().GetComponent<NetworkView>().viewID.ToString() == charController.GetComponent<NetworkView>().viewID.ToString())
						{
							charController.gManager.ShowHitCrossLocally(other.transform, charController.GunSelected.Damage);
						}
						hnd.myAttacker = charController.gameObject.name;
						hnd.JustHited(charController.GunSelected.Damage, charController.gManager.GetHited(Helpers.GetShooter().transform, other.transform), Helpers.NetViewID);
					}
					else
					{
						hnd.myAttacker = charController.gameObject.name;
						hnd.JustHitedSinglePlayer(charController.GunSelected.Damage, 0);
						
					}
				}
				gameObject.SetActive(false);
				// The explosion is detached before being moved to the impact point, because it
				// would stay hidden as a child of the object just deactivated.
				explosion.transform.parent = null;
				explosion.transform.position = transform.position;
				explosion.SetActive(true);
				explosion.GetComponent<ParticleSystem>().Play();
				break;
			case WeaponType.magicBallSword:
				if (other.CompareTag("Player") || other.CompareTag("TemeColider") && other.GetComponent<CharConnector>() != charController)
				{
					HealthAndDamage hnd = other.transform.root.GetComponent<HealthAndDamage>();
					if(!Constants.IS_SINGLE_PLAYER)
					{
						if (Helpers.GetShooter().GetComponent<NetworkView>().viewID.ToString() == charController.GetComponent<NetworkView>().viewID.ToString())
						{
							charController.gManager.ShowHitCrossLocally(other.transform, charController.GunSelected.Damage);
						}
						hnd.myAttacker = charController.gameObject.name;
						hnd.JustHited(charController.GunSelected.Damage, charController.gManager.GetHited(Helpers.GetShooter().transform, other.transform), Helpers.NetViewID);
					}
					else
					{
						hnd.myAttacker = charController.gameObject.name;
						hnd.JustHitedSinglePlayer(charController.GunSelected.Damage, 0);
						
					}
				}
				gameObject.SetActive(false);
				explosion.transform.parent = null;
				explosion.transform.position = transform.position;
				explosion.SetActive(true);
				explosion.GetComponent<ParticleSystem>().Play();
				break;
			case WeaponType.earthSword:
			case WeaponType.waterSword:
				if(weaponType == WeaponType.waterSword || weaponType == WeaponType.earthSword)
				{
					// The player is recorded and ExitSecureWeb is scheduled for 4 seconds later to
					// give movement back.
					if (other.tag == "Player") 
					{
						playerIschanged = true;
						PlayersInvolved.Add (other.gameObject);
						Invoke("ExitSecureWeb", 4f);
					}

				}

				break;
			case WeaponType.poisonGrenade:
			case WeaponType.airGrenade:
				break;
			case WeaponType.redDynamite:
			case WeaponType.purpleDynamite:
			case WeaponType.blueDynamite:
			case WeaponType.threeBlueDynamite:
			case WeaponType.greenDynamite:
			case WeaponType.yellowDynamite:
				break;
			}
			// Reports this object's position to the owner after every trigger contact once
			// charController is set.
			charController.ExplosionPosition(gameObject);
		}
	}

	void OnCollisionEnter (Collision collision)
	{
		#region Egg
		// Any solid collision makes an egg play its sound and vanish without dealing damage;
		// damage comes only from the trigger path.
		if(weaponType == WeaponType.egg)
		{			
			charController.WeaponAudio.StartShooting();
			gameObject.SetActive(false);
		}
		#endregion
	}

	// Used for water and earth - pushes players inside the trigger up
	public void OnTriggerStay(Collider other)
	{
		// Runs on every physics step a player spends inside the zone. If the player's motor was
		// switched off it turns the motor and controller back on and sets the shared flag, then
		// keeps pushUp on and grounded off so the player rises.
		if (weaponType == WeaponType.waterSword || weaponType == WeaponType.earthSword) {
			if (other.tag == "Player") {
				if (other.GetComponent<CharacterMotorCS> () != null && other.GetComponent<CharacterMotorCS> ().enabled == false) {
					playerIschanged = true;
					other.GetComponent<CharacterController> ().enabled = true;
					other.GetComponent<CharacterMotorCS> ().enabled = true;
				}

				other.GetComponent<CharacterMotorCS> ().pushUp = true;
				other.GetComponent<CharacterMotorCS> ().grounded = false;
			}
		}
	}
	public void OnTriggerExit(Collider other)
	{
		if (weaponType == WeaponType.waterSword || weaponType == WeaponType.earthSword) {
			if (other.tag == "Player") {
				// playerIschanged is one flag shared by all players, so only the first recorded
				// player to leave after it was set gets components restored: enabled for humans
				// and disabled for AI.
				if (playerIschanged && PlayersInvolved.Contains (other.gameObject)) {
					playerIschanged = false;
					if(!other.GetComponent<CharConnector>().isAI)
					{
						other.GetComponent<CharacterMotorCS> ().enabled = true;
						other.GetComponent<CharacterController> ().enabled = true;
					}
					else
					{
						other.GetComponent<CharacterMotorCS> ().enabled = false;
						other.GetComponent<CharacterController> ().enabled = false;
					}				
				}
				// pushUp is cleared and the list entry removed for every player who leaves,
				// whether or not components were restored.
				other.GetComponent<CharacterMotorCS>().pushUp = false;
				PlayersInvolved.Remove (other.gameObject);
			}
		}
	}

	private void ExitSecureWeb()
	{
		// Same restore as OnTriggerExit, for listed players still alive. The flag is cleared at
		// the first non-null entry, so for a list [A, B] with the flag set, A's components are
		// reset while B only has pushUp cleared.
		for (int i = 0; i < PlayersInvolved.Count; i++) {
			if (PlayersInvolved[i] != null) {
				if (playerIschanged) {
					playerIschanged = false;
					PlayersInvolved [i].GetComponent<CharacterMotorCS> ().enabled = false;
					PlayersInvolved[i].GetComponent<CharacterController>().enabled = false;
					if (!PlayersInvolved[i].GetComponent<CharConnector>().isAI) {
						PlayersInvolved[i].GetComponent<CharacterMotorCS>().enabled = true;
						PlayersInvolved[i].GetComponent<CharacterController>().enabled = true;
					} else {
						PlayersInvolved[i].GetComponent<CharacterMotorCS>().enabled = false;
						PlayersInvolved[i].GetComponent<CharacterController>().enabled = false;
					}				
				}
				PlayersInvolved [i].GetComponent<CharacterMotorCS> ().pushUp = false;
			}
		}
	}
	#region Private Variables

	/// <summary>
	/// One flag for all players in the zone, set by OnTriggerEnter and OnTriggerStay and cleared by
	/// the first restore.
	/// </summary>
	private bool playerIschanged = false;

	/// <summary>
	/// Rocket trail child, hidden on the first trigger contact.
	/// </summary>
	private GameObject tragRakete;

	public WeaponType weaponType;

	/// <summary>
	/// Size of the first child's collider cached in Start for earth and water zones.
	/// </summary>
	private Vector3 collSizeElementalGejzir;

	#endregion

	/// <summary>
	/// Activates or deactivates the environmental objects depending on ownership
	/// </summary>
	public void SetEnviroLocal(bool isMine)
	{
		// Each object in allEnviromental is set active when isMine is true and inactive when it is
		// false.
		if(!isMine)
		{
			for(int i = 0; i < allEnviromental.Length; i++)
			{
				allEnviromental[i].SetActive(false);
			}
		}
		else
		{
			for(int i = 0; i < allEnviromental.Length; i++)
			{
				allEnviromental[i].SetActive(true);
			}
		}
	}
}
