using UnityEngine;

/// <summary>
/// Turns the on-screen movement joystick (JoystickUGUI) into the motor's move direction, relative
/// to where the player faces. On a ladder the forward axis climbs instead of walking. Jumping goes
/// through CharConnector.Jump, not through here.
/// </summary>
[RequireComponent(typeof(CharacterMotorCS))]
public class MobileFPSInputController : MonoBehaviour
{
    /// <summary>
    /// Set by Ladder on every physics step the player is inside it.
    /// </summary>
    [HideInInspector]
    public bool inLadder;

    /// <summary>
    /// One teleport pass: Teleport moves the player only while this is true and clears it on every
    /// pad entry. Hide-and-seek sets it when the player spawns.
    /// </summary>
    [HideInInspector]
    public bool CanUseTeleport;

    public float climbSpeed = 4f;

    private CharacterMotorCS motor;
    private CharacterController controller;
    private float climbVelocity;

    void Awake()
    {
        motor = GetComponent<CharacterMotorCS>();
        controller = GetComponent<CharacterController>();
    }

    void Update()
    {
        if (motor == null)
        {
            motor = GetComponent<CharacterMotorCS>();
            if (motor == null)
            {
                return;
            }
        }

        // The joystick reports x (sideways) and z (forward), length at most 1.
        Vector3 directionVector = JoystickUGUI.GetJoystickPositions();
        directionVector.y = 0f;

        if (directionVector != Vector3.zero)
        {
            // Squaring the length gives finer control near the centre of the stick.
            float directionLength = directionVector.magnitude;
            directionVector = directionVector / directionLength;
            directionLength = Mathf.Min(1f, directionLength);
            directionLength = directionLength * directionLength;
            directionVector = directionVector * directionLength;
        }

        if (inLadder)
        {
            // Forward climbs, back climbs down; sideways still strafes along the ladder.
            climbVelocity = motor.canControl ? directionVector.z * climbSpeed : 0f;
            motor.inputMoveDirection = transform.rotation * new Vector3(directionVector.x, 0f, 0f);
            motor.movement.velocity.y = 0f;
            if (climbVelocity != 0f && motor.enabled && controller != null && controller.enabled)
            {
                controller.Move(Vector3.up * climbVelocity * Time.deltaTime);
            }
        }
        else
        {
            motor.inputMoveDirection = transform.rotation * directionVector;
        }
    }

    /// <summary>
    /// Called by Ladder on exit: the climb stops and the motor's vertical speed starts from rest,
    /// so gravity takes over without a leftover push.
    /// </summary>
    public void ResetLadder()
    {
        climbVelocity = 0f;
        if (motor != null)
        {
            motor.movement.velocity.y = 0f;
            motor.inputMoveDirection = Vector3.zero;
        }
    }

    /// <summary>
    /// A disabled controller leaves the motor without input, so the player stops.
    /// </summary>
    void OnDisable()
    {
        climbVelocity = 0f;
        if (motor != null)
        {
            motor.inputMoveDirection = Vector3.zero;
        }
    }
}
