/*
 * Plays "Open" when a Player-tagged collider enters and "Close" when it leaves; if no Animation is
 * assigned at Start, both triggers do nothing.
 */
using UnityEngine;

public class Doors : MonoBehaviour {

	private bool doorWorks = true;

	public Animation anim;

	// Use this for initialization
	void Start () {
		if (anim == null) {
			doorWorks = false;
		}

	}

	public void OnTriggerEnter(Collider other) {
		if (doorWorks) {
			if (other.tag == "Player")
				anim.Play ("Open");

		}
	}

	public void OnTriggerExit( Collider other) {
		if (doorWorks) {
			if (other.tag == "Player")
				anim.Play ("Close");
	
		}
	}
}
