using UnityEngine;

/// <summary>
/// Moves the local player's CharacterController: horizontal speed from inputMoveDirection, gravity
/// and jumping, a rising push while pushUp is set (geysers, water and earth zones, levitation) and
/// impacts from explosions that fade out. Disabling the component stops all of it.
/// </summary>
[RequireComponent(typeof(CharacterController))]
public class CharacterMotorCS : MonoBehaviour
{
    /// <summary>
    /// False ignores movement and jump input (menus, weapon panel, HnS countdown); gravity, pushes
    /// and impacts still apply.
    /// </summary>
    public bool canControl = true;

    /// <summary>
    /// World-space wish direction, length 0 to 1; MobileFPSInputController writes it every frame.
    /// </summary>
    [System.NonSerialized]
    public Vector3 inputMoveDirection = Vector3.zero;

    /// <summary>
    /// Held jump button, written through CharConnector.Jump.
    /// </summary>
    [System.NonSerialized]
    public bool inputJump = false;

    /// <summary>
    /// While true the character rises at pushUpSpeed instead of falling. Triggers set it on every
    /// physics step they touch the player and clear it on exit.
    /// </summary>
    [System.NonSerialized]
    public bool pushUp = false;

    /// <summary>
    /// Characters that levitate: CharConnector.Jump copies the jump button into pushUp.
    /// </summary>
    public bool Levitate = false;

    /// <summary>
    /// Standing on ground after the last move. Triggers that push the player up clear it.
    /// </summary>
    [System.NonSerialized]
    public bool grounded = true;

    [System.Serializable]
    public class CharacterMotorMovement
    {
        /// <summary>
        /// Ladders set gravity and maxFallSpeed to 0 while the player is inside and back to 20 on
        /// exit.
        /// </summary>
        public float gravity = 20f;
        public float maxFallSpeed = 20f;

        [System.NonSerialized]
        public Vector3 velocity;
    }

    public CharacterMotorMovement movement = new CharacterMotorMovement();

    [System.Serializable]
    public class CharacterMotorJumping
    {
        /// <summary>
        /// DontJump zones switch jumping off for the local shooter.
        /// </summary>
        public bool enabled = true;
    }

    public CharacterMotorJumping jumping = new CharacterMotorJumping();

    private const float speed = 10f;
    private const float groundAcceleration = 30f;
    private const float airAcceleration = 20f;
    private const float jumpHeight = 1f;
    private const float pushUpSpeed = 6f;

    // AddImpact divides the force by impactMass; impactDamping is how fast an impact fades.
    private const float impactMass = 3f;
    private const float impactDamping = 5f;

    private Vector3 impact = Vector3.zero;
    private CharacterController controller;

    void Awake()
    {
        controller = GetComponent<CharacterController>();
    }

    void Update()
    {
        if (controller == null)
        {
            controller = GetComponent<CharacterController>();
        }
        if (controller == null || !controller.enabled)
        {
            return;
        }

        float dt = Time.deltaTime;

        Vector3 velocity = movement.velocity;
        Vector3 desired = canControl ? new Vector3(inputMoveDirection.x, 0f, inputMoveDirection.z) : Vector3.zero;
        if (desired.magnitude > 1f)
        {
            desired = desired.normalized;
        }
        // The horizontal speed changes at most by the acceleration, less in the air.
        Vector3 horizontal = Vector3.MoveTowards(new Vector3(velocity.x, 0f, velocity.z), desired * speed,
            (grounded ? groundAcceleration : airAcceleration) * dt);
        velocity.x = horizontal.x;
        velocity.z = horizontal.z;

        if (pushUp)
        {
            velocity.y = pushUpSpeed;
        }
        else
        {
            velocity.y = Mathf.Max(velocity.y - movement.gravity * dt, -movement.maxFallSpeed);
            if (grounded && canControl && jumping.enabled && inputJump)
            {
                // The speed that reaches jumpHeight against the current gravity.
                velocity.y = Mathf.Sqrt(2f * jumpHeight * movement.gravity);
            }
        }

        Vector3 motion = velocity * dt;
        if (impact.sqrMagnitude > 0.04f)
        {
            motion += impact * dt;
        }

        grounded = !pushUp && (controller.Move(motion) & CollisionFlags.Below) != 0;
        if (grounded && velocity.y < 0f)
        {
            velocity.y = 0f;
        }
        movement.velocity = velocity;

        impact = Vector3.Lerp(impact, Vector3.zero, impactDamping * dt);
    }

    /// <summary>
    /// Pushes the character along dir; the push starts at force / impactMass and fades. A downward
    /// push is turned upward so the ground does not swallow it.
    /// </summary>
    public void AddImpact(Vector3 dir, float force)
    {
        dir.Normalize();
        if (dir.y < 0f)
        {
            dir.y = -dir.y;
        }
        impact += dir * force / impactMass;
    }

    /// <summary>
    /// True while the motor is running and the character moves horizontally; the controllers pick
    /// the walk or idle clip with it.
    /// </summary>
    public bool GetisMovingForAnimationController()
    {
        if (!enabled)
        {
            return false;
        }
        Vector3 horizontal = new Vector3(movement.velocity.x, 0f, movement.velocity.z);
        return horizontal.sqrMagnitude > 0.01f;
    }
}
