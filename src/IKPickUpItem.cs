/*
 * A trigger that hands its first child to an entering Player's IKControl as the PickUp target and
 * clears the target on exit. _pickedUp ignores repeat entries until an exit.
 */
using UnityEngine;

public class IKPickUpItem : MonoBehaviour {

    private bool _pickedUp;

    
    public Transform Item;

	
	void Start ()
	{
	    // GetChild(0) needs at least one child.
	    Item = transform.GetChild(0);

	}
	
	
	
    void OnTriggerEnter(Collider other)
    {
        if(_pickedUp) return;
        
        if (other.tag == "Player")
        {
            CharConnector character = other.GetComponent<CharConnector>();
            character.IkControl.pickUpObject = Item;
            character.IkControl.typeOfControl = IKControl.TypesOfControl.PickUp;

            _pickedUp = true;

        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            CharConnector character = other.GetComponent<CharConnector>();
            character.IkControl.pickUpObject = null;
            _pickedUp = false;

        }
    }
}
