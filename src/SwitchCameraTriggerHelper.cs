/*
 * Tells the parent CameraSwitchTrigger whether the local shooter is inside this trigger volume.
 * isTriggerOne picks which of the parent's two flags is set on enter and cleared on exit.
 */
using UnityEngine;

public class SwitchCameraTriggerHelper : MonoBehaviour {
	
	CameraSwitchTrigger switchParent;
	public bool isTriggerOne;

	public bool trigerOneEnter;

	TriggerTerenParts triggerTerenParts;
	
	// Use this for initialization
	void Start () {
		switchParent = transform.parent.GetComponent<CameraSwitchTrigger>();
	}
	
	void OnTriggerEnter (Collider other){
		// Only a collider tagged Player that is also the object from Helpers.GetShooter changes
		// the flag.
		if(other.tag == "Player" && other.gameObject == Helpers.GetShooter())
		{
			if(isTriggerOne)
				switchParent.trigerOneEnter = true;
			else
				switchParent.trigerTwoEnter = true;
		}
	}
	
	void OnTriggerExit (Collider other){
		if(other.tag == "Player" && other.gameObject == Helpers.GetShooter())
		{
			if(isTriggerOne)
				switchParent.trigerOneEnter = false;
			else
				switchParent.trigerTwoEnter = false;
		}	
	}
}
