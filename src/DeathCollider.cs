/*
 * Trigger that deals 100 damage to the shooter's Player object on entry, using a network hit or
 * single-player environment damage.
 */
using UnityEngine;

public class DeathCollider : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}

	void OnTriggerEnter(Collider other){
		if(other.tag == "Player" && other.gameObject == Helpers.GetShooter()){
			if(!Constants.IS_SINGLE_PLAYER){
				// The entering object's own name is stored as attacker before the hit is sent.
				other.GetComponent<HealthAndDamage>().myAttacker = other.gameObject.name;
				other.GetComponent<HealthAndDamage>().JustHited(100, 6, Helpers.NetViewID);
			} else {
				other.GetComponent<HealthAndDamage>().GetDamagedEnvirement(100);
			}
		}
	}
}
