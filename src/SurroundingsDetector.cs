/*
 * A trigger volume on a car that reports nearby colliders to the root VehicleController: each
 * enter raises OpoonentsAround and each exit lowers it, and a Front or Back detector also sets or
 * clears the matching flag.
 */
using UnityEngine;

public class SurroundingsDetector : MonoBehaviour {

    VehicleController vehicleControler;

    public Detector detector;

	// Use this for initialization
	void Start () {
        vehicleControler = transform.root.GetComponent<VehicleController>();
	}

    void OnTriggerEnter(Collider other)
    {
        vehicleControler.OpoonentsAround++;
        // Any collider counts, whatever its tag; Detector values other than Front and Back only
        // change the count.
        switch (detector)
        {
            case Detector.Front:
                vehicleControler.OpponentInFront = true;
                break;  
            case Detector.Back:
                vehicleControler.OpponentBehind = true;
                break;
            default:
                break;
        }
    }

    void OnTriggerExit(Collider other)
    {
        vehicleControler.OpoonentsAround--;
        switch (detector)
        {
            case Detector.Front:
                vehicleControler.OpponentInFront = false;
                break;
            case Detector.Back:
                vehicleControler.OpponentBehind = false;
                break;
            default:
                break;
        }
    }
}
