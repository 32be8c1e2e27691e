/*
 * Trigger zone that turns off jumping for the shooter's Player while it is inside and turns it
 * back on when it leaves.
 */
using UnityEngine;

public class DontJump : MonoBehaviour {
	void OnTriggerEnter(Collider other){
		if(other.tag == "Player" && other.gameObject == Helpers.GetShooter()){
			other.GetComponent<CharacterMotorCS>().jumping.enabled = false;
		}
	}
	
	void OnTriggerExit(Collider other){
		if(other.tag == "Player" && other.gameObject == Helpers.GetShooter()){
			other.GetComponent<CharacterMotorCS>().jumping.enabled = true;
		}
	}
}
