/*
 * Plays the assigned particle system when a Player-tagged collider enters this trigger, unless it
 * is already playing.
 */
using UnityEngine;

public class ParticleOnEnter : MonoBehaviour {

    public ParticleSystem partikal;
	void OnTriggerEnter(Collider other) {
		if (other.tag == "Player" ) 
		{

            if (partikal != null && !partikal.isPlaying)
            {
                partikal.Play();
            }
		}
	}
}
