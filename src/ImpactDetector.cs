/*
 * Forwards every collision on this part to the root VehicleController's PlayImpact.
 */
using UnityEngine;

public class ImpactDetector : MonoBehaviour
{
	private VehicleController vehicle;

	private void Start ()
	{
		vehicle = transform.root.GetComponent<VehicleController>();
	}

	private void OnCollisionEnter (Collision collision)
	{
		vehicle.PlayImpact ();
	}
}
