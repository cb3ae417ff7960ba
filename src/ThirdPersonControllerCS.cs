using UnityEngine;

/// <summary>
/// Camera-relative CharacterController movement with walk, trot and run speeds, gravity, jump state
/// and strafing while a power is held.
/// </summary>
public class ThirdPersonControllerCS : MonoBehaviour
{
    public static ThirdPersonControllerCS instance;


    #region Variables

    public AnimationClip idleAnimation;
    public AnimationClip walkAnimation;
    public float walkMaxAnimationSpeed = 0.75f;

    public AnimationClip shootLeft;
    public AnimationClip shootRight;

    public float trotMaxAnimationSpeed = 1.0f;

    public float runMaxAnimationSpeed = 1.0f;

    public float jumpAnimationSpeed = 1.15f;

    public float landAnimationSpeed = 1.0f;

    private Animation _animation;

    private CharacterState _characterState;


    private Transform _transform;

    public float walkSpeed = 2.0f;
    public float trotSpeed = 4.0f;
    public float runSpeed = 6.0f;

    public float inAirControlAcceleration = 3.0f;

    public float jumpHeight = 0.5f;

    public float gravity = 20.0f;

    public float speedSmoothing = 10.0f;
    public float rotateSpeed = 500.0f;
    public float trotAfterSeconds = 3.0f;

    public bool canJump = true;

    private float jumpRepeatTime = 0.05f;
    private float jumpTimeout = 0.15f;
    private float groundedTimeout = 0.25f;

    // The camera doesnt start following the target immediately but waits for a split second to avoid too much waving around.
    private float lockCameraTimer = 0.0f;

    // The current move direction in x-z
    public Vector3 moveDirection = Vector3.zero;

    // The current vertical speed
    private float verticalSpeed = 0.0f;


    // The current x-z move speed
    public float moveSpeed = 0.0f;

    // The last collision flags returned from controller.Move
    private CollisionFlags collisionFlags;

    // Are we jumping? (Initiated with jump button and not grounded yet)
    // To see if we are just in the air (initiated by jumping OR falling) see the grounded variable.
    private bool jumping = false;

    private bool jumpingReachedApex = false;

    // Are we moving backwards (This locks the camera to not do a 180 degree spin)
    private bool movingBack = false;


    // Is the user pressing any keys?
    private bool isMoving = false;

    // When did the user start walking (Used for going into trot after a while)
    private float walkTimeStart = 0.0f;

    // Last time the jump button was clicked down
    private float lastJumpButtonTime = -10.0f;

    // Last time we performed a jump
    private float lastJumpTime = -1.0f;


    private float lastGroundedTime = 0.0f;


    public GameObject lastRespawnPoint;

    public float idleTime;
    public bool isStrafing;

    public bool inInterativeCutScene;

    private Vector3 inAirVelocity = Vector3.zero;

    private bool isControllable = true;

    public GameObject snow;

    #endregion

    // Use this for initialization
    void Awake()
    {
        // Exposed as a static instance for other scripts.
        instance = this;

        _transform = transform;
        moveDirection = _transform.TransformDirection(Vector3.forward);

        // _animation is never assigned in what is shown, so this message always logs.
        if (!_animation)
        {
            Debug.Log("The character you would like to control doesn't have animations. Moving her might look weird.");
        }

        if (!idleAnimation)
        {
            Debug.Log("No idle animation found. Turning off animations.");
        }

        if (!walkAnimation)
        {
            Debug.Log("No walk animation found. Turning off animations.");
        }
    }

    public void HandleSnow(bool enable)
    {
        if (enable)
        {
            snow.SetActive(true);
        }
        else
        {
            snow.SetActive(false);
        }
    }

    void UpdateSmoothedMovementDirection()
    {

        Transform cameraTransform = Camera.main.transform;
        bool grounded = IsGrounded();

        // Forward vector relative to the camera along the x-z plane	

        Vector3 forward;
        // Cinematics give a zero forward vector and zero input, which stops movement. Interactive
        // cut scenes move along the character's own facing.
        if (!TimeManager.instance.inCinematic)
        {

            if (!inInterativeCutScene)
            {
                forward = cameraTransform.TransformDirection(Vector3.forward);
            }

            else
            {
                forward = _transform.forward;
            }
        }
        else
        {
            forward = Vector3.zero;
        }

        // Flattening before normalizing keeps a tilted camera from slowing ground movement.
        forward.y = 0;
        forward = forward.normalized;

        // Right vector relative to the camera
        // Always orthogonal to the forward vector
        Vector3 right = new Vector3(forward.z, 0, -forward.x);


        float v;

        if (!TimeManager.instance.inCinematic)
        {
            if (!inInterativeCutScene)
            {
                v = Input.GetAxisRaw("Vertical");
            }

            else
            {
                // In interactive cut scenes, only forward input is allowed and sideways input is
                // dropped.
                v = Mathf.Clamp(Input.GetAxisRaw("Vertical"), 0, 1);
            }
        }
        else
        {
            v = 0;
        }
        float h;
        if (!TimeManager.instance.inCinematic)
        {
            if (!inInterativeCutScene)
            {
                h = Input.GetAxisRaw("Horizontal");
            }

            else
            {
                h = 0;
            }
        }
        else
        {
            h = 0;
        }
        if (v == 0 && h == 0)
        {
            idleTime += TimeManager.instance.playerDeltaTime;
        }
        else
        {
            idleTime = 0;
        }

        // Are we moving backwards or looking backwards
        if (v < -0.2f)
            movingBack = true;
        else
            movingBack = false;

        isMoving = Mathf.Abs(h) > 0.1f || Mathf.Abs(v) > 0.1f;

        // Target direction relative to the camera
        Vector3 targetDirection = h * right + v * forward;

        lockCameraTimer += TimeManager.instance.playerDeltaTime;


        // We store speed and direction seperately,
        // so that when the character stands still we still have a valid forward direction
        // moveDirection is always normalized, and we only update it if there is user input.
        if (targetDirection != Vector3.zero)
        {
            // If we are really slow, just snap to the target direction
            if (moveSpeed < walkSpeed * 0.9f && grounded)
            {
                moveDirection = targetDirection.normalized;
            }
            // Otherwise smoothly turn towards it
            else
            {
                moveDirection = Vector3.RotateTowards(moveDirection, targetDirection, rotateSpeed * Mathf.Deg2Rad * TimeManager.instance.playerDeltaTime, 1000);

                moveDirection = moveDirection.normalized;
            }
        }

        // Smooth the speed based on the current target direction
        float curSmooth = speedSmoothing * TimeManager.instance.playerDeltaTime;

        // Choose target speed
        //* We want to support analog input but make sure you cant walk faster diagonally than just forward or sideways
        float targetSpeed = Mathf.Min(targetDirection.magnitude, 1.0f);

        _characterState = CharacterState.Idle;





        if (!isStrafing)
        {
            // Any axis past 0.75 means running. Otherwise, walking for longer than
            // trotAfterSeconds switches to trot.
            if (Input.GetAxis("Horizontal") > 0.75f ||
                        Input.GetAxis("Horizontal") < -0.75f ||
                        Input.GetAxis("Vertical") > 0.75f ||
                        Input.GetAxis("Vertical") < -0.75f)
            {
                targetSpeed *= runSpeed;
                _characterState = CharacterState.Running;
            }

            else if (Time.time - trotAfterSeconds > walkTimeStart)
            {
                targetSpeed *= trotSpeed;
                _characterState = CharacterState.Trotting;
            }
            else
            {
                targetSpeed *= walkSpeed;
                _characterState = CharacterState.Walking;
            }
        }
        else
        {            
            // When strafing, backing up uses trot speed and everything else uses run speed.
            if (Input.GetAxis("Vertical") < -0.05f)
            {

                targetSpeed *= trotSpeed;
                _characterState = CharacterState.Trotting;

            }
            else
            {

                targetSpeed *= runSpeed;
                _characterState = CharacterState.Running;
            }

        }


        // Lerp factor speedSmoothing*dt; e.g. 10*0.016 = 0.16 of the gap closed each frame.
        moveSpeed = Mathf.Lerp(moveSpeed, targetSpeed, curSmooth);

        // Reset walk time start when we slow down
        if (moveSpeed < walkSpeed * 0.3f)
            walkTimeStart = Time.time;
    }

    void ApplyGravity()
    {
        if (isControllable)	// don't move player at all if not controllable.
        {

            // Apex is flagged once when upward speed runs out after a jump.
            if (jumping && !jumpingReachedApex && verticalSpeed <= 0.0f)
            {
                jumpingReachedApex = true;
                SendMessage("DidJumpReachApex", SendMessageOptions.DontRequireReceiver);
            }
            // IsGrounded reads collisionFlags from the previous Move, so this lags by one frame.
            if (IsGrounded())
                verticalSpeed = 0.0f;
            else
                verticalSpeed -= gravity * TimeManager.instance.playerDeltaTime;
        }
    }

    public float CalculateJumpVerticalSpeed(float targetJumpHeight)
    {
        // From the jump height and gravity we deduce the upwards speed 
        // for the character to reach at the apex.
        return Mathf.Sqrt(2 * targetJumpHeight * gravity);
    }

    public void DidJump()
    {
        jumping = true;
        jumpingReachedApex = false;
        lastJumpTime = Time.time;
        lastJumpButtonTime = -10;

        _characterState = CharacterState.Jumping;
    }

    void Update()
    {
        if(TimeManager.instance.gamePaused) {
            return;}

        if (!isControllable)
        {
            // kill all inputs if not controllable.
            Input.ResetInputAxes();
        }

        UpdateSmoothedMovementDirection();

        // Apply gravity
        ApplyGravity();

        // Calculate actual motion

        Vector3 movement = moveDirection * moveSpeed + new Vector3(0, verticalSpeed, 0) + inAirVelocity;
        // Uses the player's time scale so bullet time slows the character along with everything
        // else.
        movement *= TimeManager.instance.playerDeltaTime;

        // Move the controller
        CharacterController controller = GetComponent<CharacterController>();
        collisionFlags = controller.Move(movement);

        // Inside the ±0.1 dead zone, the character faces its movement direction. With a trigger
        // held and the matching balance (+1 dark, -1 light), it faces the camera and strafes.
        if (Input.GetAxis("Shot") > -0.1f && Input.GetAxis("Shot") < 0.1f)
        {
            _transform.rotation = Quaternion.LookRotation(moveDirection);
            isStrafing = false;
        }
        else
        {
            if (Input.GetAxis("Shot") < -0.1f)
            {
                if (Balance.instance.balance == 1)
                {
                    _transform.rotation = Quaternion.LookRotation(new Vector3(Camera.main.transform.forward.x, 0, Camera.main.transform.forward.z));
                    moveDirection = new Vector3(Camera.main.transform.forward.x, 0, Camera.main.transform.forward.z);

                    isStrafing = true;
                }
                else
                {
                    isStrafing = false;
                    _transform.rotation = Quaternion.LookRotation(moveDirection);
                }
            }
            else if (Input.GetAxis("Shot") > 0.1f)
            {

                if (Balance.instance.balance == -1)
                {
                    _transform.rotation = Quaternion.LookRotation(new Vector3(Camera.main.transform.forward.x, 0, Camera.main.transform.forward.z));

                    moveDirection = new Vector3(Camera.main.transform.forward.x, 0, Camera.main.transform.forward.z);
                    isStrafing = true;

                }
                else
                {
                    isStrafing = false;
                    _transform.rotation = Quaternion.LookRotation(moveDirection);
                }
            }
        }


        // We are in jump mode but just became grounded
        if (IsGrounded())
        {
            lastGroundedTime = Time.time;
            inAirVelocity = Vector3.zero;
            if (jumping)
            {
                jumping = false;
                SendMessage("DidLand", SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    void OnControllerColliderHit(ControllerColliderHit hit)
    {
        if (hit.moveDirection.y > 0.01f)
            return;
    }

    public float GetSpeed()
    {
        return moveSpeed;
    }

    public bool IsJumping()
    {
        return jumping;
    }

    public bool IsGrounded()
    {
        // Dashing or climbing counts as grounded, so gravity is suspended.
        if (Dash.instance.isDashing || Dash.instance.isClimbing)
            return true;
        else
            return (collisionFlags & CollisionFlags.CollidedBelow) != 0;
    }

    public Vector3 GetDirection()
    {
        return moveDirection;
    }

    public bool IsMovingBackwards()
    {
        return movingBack;
    }

    public float GetLockCameraTimer()
    {
        return lockCameraTimer;
    }

    public bool IsMoving()
    {
        return Mathf.Abs(Input.GetAxisRaw("Vertical")) + Mathf.Abs(Input.GetAxisRaw("Horizontal")) > 0.5f;
    }

    public bool HasJumpReachedApex()
    {
        return jumpingReachedApex;
    }

    public bool IsGroundedWithTimeout()
    {
        // Stays true for 0.25 s after leaving the ground.
        return lastGroundedTime + groundedTimeout > Time.time;
    }

    public void Reset()
    {
        gameObject.tag = "Player";
    }

    enum CharacterState
    {

        Idle = 0,

        Walking = 1,

        Trotting = 2,

        Running = 3,

        Jumping = 4,

    }
}
