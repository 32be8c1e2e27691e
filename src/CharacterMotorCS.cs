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

    public float pushUpSpeed = 6f;

    [System.Serializable]
    public class CharacterMotorMovement
    {
        public float maxForwardSpeed = 10f;
        public float maxSidewaysSpeed = 10f;
        public float maxBackwardsSpeed = 10f;
        public float maxGroundAcceleration = 30f;
        public float maxAirAcceleration = 20f;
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
        public float baseHeight = 1f;

        [System.NonSerialized]
        public bool jumping = false;
        [System.NonSerialized]
        public float lastButtonDownTime = -100f;
    }

    public CharacterMotorJumping jumping = new CharacterMotorJumping();

    /// <summary>
    /// Mass that AddImpact divides the force by, and how fast an impact fades.
    /// </summary>
    public float impactMass = 3f;
    public float impactDamping = 5f;

    private Vector3 impact = Vector3.zero;
    private CharacterController controller;
    private bool lastInputJump;

    // A jump press counts for this long, so a press just before landing still jumps.
    private const float jumpBufferTime = 0.2f;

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

        // A jump is taken from the moment the button goes down, not while it is held.
        if (inputJump && !lastInputJump)
        {
            jumping.lastButtonDownTime = Time.time;
        }
        lastInputJump = inputJump;

        Vector3 velocity = movement.velocity;
        velocity = ApplyInputVelocityChange(velocity, dt);
        velocity = ApplyGravityAndJumping(velocity, dt);

        Vector3 motion = velocity * dt;
        if (impact.sqrMagnitude > 0.04f)
        {
            motion += impact * dt;
        }

        CollisionFlags flags = controller.Move(motion);

        bool wasGrounded = grounded;
        grounded = !pushUp && (flags & CollisionFlags.Below) != 0;
        if (grounded)
        {
            if (velocity.y < 0f)
            {
                velocity.y = 0f;
            }
            if (!wasGrounded)
            {
                jumping.jumping = false;
            }
        }
        // Hitting a ceiling ends the rise.
        if ((flags & CollisionFlags.Above) != 0 && velocity.y > 0f)
        {
            velocity.y = 0f;
        }
        movement.velocity = velocity;

        impact = Vector3.Lerp(impact, Vector3.zero, impactDamping * dt);
    }

    private Vector3 ApplyInputVelocityChange(Vector3 velocity, float dt)
    {
        Vector3 desired = canControl ? GetDesiredHorizontalVelocity() : Vector3.zero;
        Vector3 horizontal = new Vector3(velocity.x, 0f, velocity.z);
        float maxChange = (grounded ? movement.maxGroundAcceleration : movement.maxAirAcceleration) * dt;
        horizontal = Vector3.MoveTowards(horizontal, desired, maxChange);
        return new Vector3(horizontal.x, velocity.y, horizontal.z);
    }

    private Vector3 ApplyGravityAndJumping(Vector3 velocity, float dt)
    {
        if (pushUp)
        {
            velocity.y = pushUpSpeed;
            return velocity;
        }

        velocity.y -= movement.gravity * dt;
        if (velocity.y < -movement.maxFallSpeed)
        {
            velocity.y = -movement.maxFallSpeed;
        }

        if (grounded && canControl && jumping.enabled && !jumping.jumping
            && inputJump && Time.time - jumping.lastButtonDownTime < jumpBufferTime)
        {
            grounded = false;
            jumping.jumping = true;
            velocity.y = CalculateJumpVerticalSpeed(jumping.baseHeight);
        }
        return velocity;
    }

    /// <summary>
    /// Local wish direction scaled by the forward, backward and sideways limits.
    /// </summary>
    private Vector3 GetDesiredHorizontalVelocity()
    {
        Vector3 local = transform.InverseTransformDirection(inputMoveDirection);
        local.y = 0f;
        if (local.magnitude > 1f)
        {
            local = local.normalized;
        }
        local.x *= movement.maxSidewaysSpeed;
        local.z *= (local.z > 0f) ? movement.maxForwardSpeed : movement.maxBackwardsSpeed;
        Vector3 world = transform.TransformDirection(local);
        world.y = 0f;
        return world;
    }

    private float CalculateJumpVerticalSpeed(float targetJumpHeight)
    {
        // The speed that reaches the given height against the current gravity.
        return Mathf.Sqrt(2f * targetJumpHeight * movement.gravity);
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
