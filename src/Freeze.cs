/*
 * Pooled freeze cube: hitting a vehicle part notifies the vehicle. An unshielded vehicle gets the
 * cube attached to its body, where it grows and is removed after 4.5 s. A shielded one returns it
 * to the generator's FreezeItems at once.
 */
using UnityEngine;

public class Freeze : MonoBehaviour
{
    Generator generator;

    BoxCollider boxCollider;
    Vector3 finalScale = new Vector3(3f, 4f, 4f), 
            initScale = new Vector3(1.5f, 1.5f, 1.5f);
    public bool Grow { get; set; }

    void OnEnable()
    {
        if (!generator)
            generator = FindObjectOfType<Generator>();

        if (transform.localScale != initScale)
            transform.localScale = initScale;

        if (!boxCollider)
            boxCollider = transform.GetComponentInChildren<BoxCollider>();
        Grow = false;
    }

    void Update()
    {
        // Lerp at 3×deltaTime (0.05 at 60 fps) shrinks the gap by about 5% per frame, and Unity's
        // approximate Vector3 comparison ends the growth.
        if (Grow && transform.localScale != finalScale)
            transform.localScale = Vector3.Lerp(transform.localScale, finalScale, 3f * Time.deltaTime);
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Chassis" || col.tag == "Wheel")
        {
            VehicleController vehicle = col.transform.root.GetComponent<VehicleController>();
            vehicle.HitedFreezeCube();

            if (!vehicle.Shielded)
                SetIceCubeOnObject(vehicle.Body.transform);
            else
                RemoveObject();
        }
    }

    void SetIceCubeOnObject(Transform parent)
    {
        Grow = true;
        // Turning off the collider stops the attached cube from triggering again while it rides on
        // the vehicle.
        boxCollider.enabled = false;
        transform.parent = parent.transform;
        transform.position = parent.position;
        // Any pending removal is cancelled so only one 4.5 s timer, counted from this hit,
        // deactivates the cube.
        CancelInvoke("RemoveObject");
        Invoke("RemoveObject", 4.5f);
    }

    void RemoveObject()
    {
        gameObject.SetActive(false);
        // Parking it under FreezeItems lets the generator reuse it; OnEnable restores the initial
        // scale on reuse.
        transform.SetParent(generator.FreezeItems);
        transform.position = Vector3.zero;
		Grow = false;
		boxCollider.enabled = true;
	}
}
