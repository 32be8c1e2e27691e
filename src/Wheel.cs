using UnityEngine;

/// <summary>
/// A wheel of a kart (tag "Wheel"). It tells its car whether it touches the ground; a rear wheel
/// shows the fire trail while the car's speed boost runs; it passes an oil-slick hit on to its car.
/// </summary>
public class Wheel : MonoBehaviour
{
    /// <summary>
    /// Which of the car's four wheels this is.
    /// </summary>
    public WheelType wheelType;

    /// <summary>
    /// The flame effect behind this wheel.
    /// </summary>
    public GameObject fireTrail;

    private VehicleController vehicle;

    private VehicleController Vehicle
    {
        get
        {
            if (vehicle == null)
            {
                vehicle = transform.root.GetComponentInChildren<VehicleController>();
            }
            return vehicle;
        }
    }

    /// <summary>
    /// Called when the boost starts and when it ends: the trail follows the car's boost state.
    /// </summary>
    public void FireTrail()
    {
        if (fireTrail == null || Vehicle == null)
        {
            return;
        }
        bool on = Vehicle.SpeedBoostOn;
        fireTrail.SetActive(on);
        foreach (ParticleSystem particles in fireTrail.GetComponentsInChildren<ParticleSystem>(true))
        {
            if (on)
            {
                particles.Play();
            }
            else
            {
                particles.Stop();
            }
        }
    }

    /// <summary>
    /// The car loses its grip for a while (VehicleController.HitedOilSlip).
    /// </summary>
    public void HitedOilSlip()
    {
        if (Vehicle != null)
        {
            Vehicle.HitedOilSlip();
        }
    }

    void OnCollisionStay(Collision collision)
    {
        SetOnGround(true);
    }

    void OnCollisionExit(Collision collision)
    {
        SetOnGround(false);
    }

    private void SetOnGround(bool onGround)
    {
        if (Vehicle == null)
        {
            return;
        }
        switch (wheelType)
        {
            case WheelType.LeftBack:
                Vehicle.LeftBackWheelOnGround = onGround;
                break;
            case WheelType.LeftFront:
                Vehicle.LeftFrontWheelOnGround = onGround;
                break;
            case WheelType.RigntBack:
                Vehicle.RightBackWheelOnGround = onGround;
                break;
            case WheelType.RightFront:
                Vehicle.RightFrontWheelOnGround = onGround;
                break;
        }
    }
}
