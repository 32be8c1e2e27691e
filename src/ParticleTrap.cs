/*
 * Fires this object's particle system at random intervals of 15 to 25 seconds. The linked collider
 * object stays active only while the particles are playing.
 */
using UnityEngine;

public class ParticleTrap : MonoBehaviour {
    
    private ParticleSystem partikal;
    public GameObject kockaCollider;

	// Use this for initialization
	void Start () {
        partikal = GetComponent<ParticleSystem>();
        RandomReload();
	}
	
	// Update is called once per frame
	void Update () {
	    if (partikal.isPlaying)
        {
            kockaCollider.SetActive(true);
        }
        else
        {
            kockaCollider.SetActive(false);
        }
	}
    
    void RandomReload()
    {
        float rand = Random.Range(15f, 25f);

        Invoke("StartParticle", rand);
    }

    void StartParticle()
    {
        if (!partikal.isPlaying)
        {
            partikal.Play();
        }
        // Rescheduling even when already playing keeps the timer loop running for as long as the
        // object exists.
        RandomReload();
    }
}
