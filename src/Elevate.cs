/*
 * Moves a platform with two BGTween components, tweens[0] up and tweens[1] down, picked by goingUp
 * when a Player enters while it is idle. The rider is parented to the first child so it travels
 * with it, and is unparented on exit. inMove locks the platform until ResetInMove flips direction.
 * In multiplayer the starting peer sends a buffered RPC so the other peers play the same tween
 * without sending it again.
 */
using UnityEngine;

public class Elevate : MonoBehaviour {

    private BGTween[] tweens;
    private bool inMove=false; 
    private BoxCollider colliderRef;
    private MobileFPSInputController myController;
    
    private bool goingUp = true;
    private Transform qubeRotation;
    
	
    // Use this for initialization
	void Start () {
        colliderRef = GetComponent<BoxCollider>();
        tweens = GetComponents<BGTween>();
        qubeRotation = transform.GetChild(0);
	}
	/// <summary>
	/// OnTrigger we reqire.
	/// </summary>
	/// <param name="other"></param>
    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" && !inMove)
        {
            myController = other.GetComponent<MobileFPSInputController>();
            if (goingUp)
            {
				other.transform.parent = qubeRotation;
                StartUP();
            }
            else
            {
				other.transform.parent = qubeRotation;
                StartDown();
            }
        }
    }

    public void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player" )
        {    
			other.transform.parent = null;
        }
    }
    public void StartUP()
    {
        tweens[0].Play();
        inMove = true;
        // With a 4-second tween, ResetInMove runs 7 seconds later, and only then can the platform
        // be triggered again.
        Invoke("ResetInMove", tweens[0].timeDuration + 3);
        if (!Constants.IS_SINGLE_PLAYER) {
			GetComponent<NetworkView>().RPC("StartUpOthers", RPCMode.OthersBuffered);
		}

    }
	
	[RPC]
	private void StartUpOthers(){
		// Skips if this peer has already started a move.
		if (inMove)
		{
			return;
		}
		tweens[0].Play();
		inMove = true;
		Invoke("ResetInMove", tweens[0].timeDuration + 3);
	}
	
	
    public void StartDown()
    {
        if (inMove)
        {
            return;
        }
        tweens[1].Play();
        inMove = true;
        Invoke("ResetInMove", tweens[1].timeDuration+3);
        if (!Constants.IS_SINGLE_PLAYER) {
			GetComponent<NetworkView>().RPC("StartDownOthers", RPCMode.OthersBuffered);
		}
    }
	
	[RPC]
	private void StartDownOthers(){
		if (inMove)
		{
			return;
		}
		tweens[1].Play();
		inMove = true;
		Invoke("ResetInMove", tweens[1].timeDuration+3);
	}
	
	
	private void ResetInMove()
    {
        inMove = false;
        goingUp = !goingUp;
    }
    /// <summary>
    /// Cancels any pending reset and returns the platform to its idle state at the start of the up
    /// tween.
    /// </summary>
    void OnDisable()
    {
        CancelInvoke("ResetInMove");
        colliderRef.enabled = true;
        goingUp = true;
        inMove = false;
        tweens[0].MoveToVector3ValueStart();
    }
}
