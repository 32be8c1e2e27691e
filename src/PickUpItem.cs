/*
 * A pickup that hands its random type to the vehicle touching it, then hides itself and lowers its
 * parent's remaining count.
 */
using UnityEngine;
using System.Linq;

public class PickUpItem : MonoBehaviour
{
    PickUpItems pickUpItemsParent;
    public PickUpType pickUpType;
    // Use this for initialization
    void Start()
    {
        pickUpItemsParent = transform.parent.GetComponent<PickUpItems>();
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Chassis" || col.tag == "Wheel")
        {
            VehicleController vehicleController = col.transform.root.GetComponent<VehicleController>();
            // Shield sets a flag instead of replacing the vehicle's held pickup.
            if (pickUpType != PickUpType.Shield)
                vehicleController.PickUpType = pickUpType;
            else
                vehicleController.Shielded = true;
            gameObject.SetActive(false);
            pickUpItemsParent.ItemsCount--;
        }
    }

    public void ChooseRandomType()
    {
        gameObject.SetActive(true);
        int lastNumberInEnum = Enumerable.Cast<int>(System.Enum.GetValues(typeof(PickUpType))).Max();
        // Random.Range excludes its int maximum, hence the +1; starting at 1 means enum value 0 is
        // never picked, so with a largest value of 5 the result is 1 to 5.
        pickUpType = (PickUpType)Random.Range(1, lastNumberInEnum + 1);
    }
}
