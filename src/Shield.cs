/*
 * Vehicle shield that grows from scale 1 to 5 on enable and destroys any missile it touches. After
 * 4 s it clears the vehicle's Shielded flag, shrinks back to 1 and deactivates itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Shield : MonoBehaviour
{
    VehicleController vehicleController;

    Vector3 initScale = new Vector3(1f, 1f, 1f), 
            finalScale = new Vector3(5f, 5f, 5f);
    public bool Grow { get; set; }

    void OnEnable()
    {
        Grow = true;
        if (!vehicleController)
            vehicleController = transform.root.GetComponent<VehicleController>();

        if (transform.localScale != initScale)
            transform.localScale = initScale;

        // Started by name so that Update can stop it by name once the shield has shrunk.
        StartCoroutine("Protected");
    }

    void Update()
    {
        if (Grow)
        {
            if (transform.localScale != finalScale)
                transform.localScale = Vector3.LerpUnclamped(transform.localScale, finalScale, 4f * Time.deltaTime);
        }
        else
        {
            if (transform.localScale != initScale)
                transform.localScale = Vector3.LerpUnclamped(transform.localScale, initScale, 4f * Time.deltaTime);
            else
            {
                // Reaching the initial scale again ends the cycle: the timer is stopped and the
                // shield is hidden until re-enabled.
                StopCoroutine("Protected");
                if (gameObject.activeSelf)
                    gameObject.SetActive(false);
                 
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Missile")
            other.GetComponent<Missile>().RemoveObject();
    }
     
    IEnumerator Protected()
    {
        yield return new WaitForSeconds(4f);
        // Clearing Grow here is what starts the shrink in Update, and the vehicle stops counting
        // as shielded at the same moment.
        Grow = false;
        vehicleController.Shielded = false;
    }
}
