/*
 * One geyser, switched by GejzirRPC: StartTween plays its particles and restores the collider size
 * saved at Start, while ResetPosition stops them and shrinks the collider to zero so the trigger
 * can no longer catch players.
 */
using UnityEngine;

public class Gejzir : MonoBehaviour {

    private BoxCollider colliderRef;
    private MobileFPSInputController myController;
    private Transform qubeRotation;
    private Vector3 startPos;
    private Vector3 collSize;
    private BGTween tween;
    private bool goingUp;
    private bool takeHealth;
    private bool isPlayer;
    public Transform gejzirPartikal;
    private ParticleSystem[] partikli;

	// Use this for initialization
	void Start () {
        startPos = transform.position;
        colliderRef = GetComponent<BoxCollider>();
        // Saved before anything shrinks the collider, so StartTween can restore the authored size.
        collSize = colliderRef.size;
        qubeRotation = transform;
        partikli = transform.GetChild(0).GetComponentsInChildren<ParticleSystem>();
	}

    public void ResetPosition()
    {
        goingUp = false;
        for (int i = 0; i < partikli.Length; i++)
            partikli[i].Stop();

        colliderRef.size = Vector3.zero;
    }

    public void StartTween()
    {
        for (int i = 0; i < partikli.Length; i++)
            partikli[i].Play();

        goingUp = true;
        colliderRef.size = collSize;
    }

    public void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player")
        {
            isPlayer = true;
            // Set in every physics step a player stays, so the push keeps overriding the motor's
            // own grounding; exit clears only pushUp.
            other.GetComponent<CharacterMotorCS>().pushUp = true;
            other.GetComponent<CharacterMotorCS>().grounded = false;
        }
    }

    public void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            isPlayer = false;
            other.GetComponent<CharacterMotorCS>().pushUp = false;
        }
    }
}
