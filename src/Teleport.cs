/*
 * Moves a player who enters this trigger to the tunnel object's position. A human player with a
 * MobileFPSInputController is moved only while CanUseTeleport is true, with a sound and entry
 * particles from this object's first two children. When HaveTunnel is set, the tunnel's first two
 * children become exit particles on the player and are reparented back 0.6 seconds later. AI
 * players are moved with no effects or checks.
 */
using UnityEngine;

public class Teleport : MonoBehaviour {

    GameObject partikalEnter1;
    GameObject partikalEnter2;
    GameObject partikalExit1;
    GameObject partikalExit2;
    public GameObject tunnel;

    public bool HaveTunnel;
    bool isTeleport = false;

	// Use this for initialization
	void Start () {
        // Child order matters: the first two children must carry ParticleSystem components.
        partikalEnter1 = transform.GetChild(0).gameObject;
        partikalEnter2 = transform.GetChild(1).gameObject;
        

        if (HaveTunnel)
        {
            partikalExit1 = tunnel.transform.GetChild(0).gameObject;
            partikalExit2 = tunnel.transform.GetChild(1).gameObject;
        }
    }
	
	// Update is called once per frame
	void Update () {
       
    }


    public void OnTriggerEnter(Collider other)
    {
        
        if(other.tag == "Player")
        {
            var isPlayer = other.GetComponent<CharConnector>();
            if (isPlayer != null)
            {
                if (!isPlayer.isAI)
                {
                    var mobileInput = other.GetComponent<MobileFPSInputController>();
                    if (mobileInput != null)
                    {
                        if (mobileInput.CanUseTeleport == true)
                        {
                            Helpers.GetMainCamera().GetComponent<CameraAudio>().PlayEffect("teleport");
                            other.transform.position = tunnel.transform.position;
                            partikalEnter1.GetComponent<ParticleSystem>().Play();
                            partikalEnter2.GetComponent<ParticleSystem>().Play();
                            if (HaveTunnel)
                            {
                                // Parenting the exit particles to the player lets them play in
                                // front of it, 0.6 up and 1 forward in local space, at the
                                // destination.
                                partikalExit1.transform.parent = other.transform;
                                partikalExit2.transform.parent = other.transform;
                                partikalExit1.transform.localPosition = new Vector3(0, 0.6f, 1f);
                                partikalExit2.transform.localPosition = new Vector3(0, 0.6f, 1f);
                                partikalExit1.GetComponent<ParticleSystem>().Play();
                                partikalExit2.GetComponent<ParticleSystem>().Play();
                                
                            }
                            
                            Invoke("TurnOffParticles", 0.6f);

                        }
                        // The flag is cleared even when it was already false, so one entry
                        // consumes it and re-entering does nothing until it is set true again.
                        mobileInput.CanUseTeleport = false;
                    }
                }
                else
                {

                    other.transform.position = tunnel.transform.position;
                }
                
                
            }
            
        }
    }
    void TurnOffParticles()
    {
        // Without a tunnel the exit particles were never assigned, so there is nothing to return.
        if (partikalExit1 == null || partikalExit2 == null)
        {
            return;
        }
        partikalExit1.transform.parent = tunnel.transform;
        partikalExit2.transform.parent = tunnel.transform;
    }

}
