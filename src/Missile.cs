/*
 * Pooled missile that is pushed forward every frame until it collides with anything. On hitting a
 * vehicle's chassis or wheel it notifies that vehicle, then explodes and returns to the
 * generator's MissileItems.
 */
using UnityEngine;

public class Missile : MonoBehaviour
{
    Generator generator;

    Rigidbody rBody;
    GameObject explosion;

    Vector3 v3Zero = new Vector3(0f, 0f, 0f);

    void OnEnable()
    {
        if (!generator)
            generator = FindObjectOfType<Generator>();
        if (!rBody)
            rBody = GetComponent<Rigidbody>();

        if (!explosion)
            explosion = transform.FindChild("Explosion").gameObject;

        rBody.isKinematic = false;
    }

    void Update()
    {
        // An impulse of 2000 is added every frame rather than once, so the missile keeps
        // accelerating at a rate that depends on frame rate.
        rBody.AddForce(transform.forward * 2000f, ForceMode.Impulse);
    }

    void OnCollisionEnter(Collision col)
    {
        if (col.collider.tag == "Chassis" || col.collider.tag == "Wheel")
        {
            VehicleController vehicle = col.transform.root.GetComponent<VehicleController>();
            vehicle.HitedMissile();
        }

        RemoveObject();
    }

    public void RemoveObject()
    {
        // Special Effects
        explosion.SetActive(true);
        // Unparenting first keeps the explosion visible at the impact point, because as a child it
        // would be hidden when the missile deactivates.
        explosion.transform.parent = null;
        
        // Remove Object First
        gameObject.SetActive(false);
        
        // Physics is frozen and velocities and position zeroed so the pooled missile is reused
        // from rest; OnEnable re-enables physics.
        rBody.isKinematic = true;
        rBody.velocity = rBody.angularVelocity = transform.position = v3Zero;
        transform.SetParent(generator.MissileItems);

		// Special Effects
		Invoke("ExplosionBackOnRocket", 1f);
    }

    void ExplosionBackOnRocket()
    {
        // One second after impact the explosion is returned under the missile at the origin and
        // hidden, ready for the next launch.
        explosion.transform.SetParent(transform);
		explosion.transform.position = v3Zero;
		explosion.SetActive(false);
	}
}
