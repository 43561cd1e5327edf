/*
 * Drives a first-person Rigidbody character from keyboard input. Update reads input and settles
 * the crouch, slide, grounded and wall-run states. It then sets drag, global gravity, collider
 * size and camera height, and fires buffered, coyote, air or wall jumps. FixedUpdate turns the
 * cached moveDirection and slide state into forces. Every static property reads the single static
 * instance set in Awake. rb is only assigned in Start, so the static members that touch rb need
 * both Awake and Start to have run. Physics.gravity is global and is overwritten every frame from
 * Gravity.
 */
using UnityEngine;
using NaughtyAttributes;

namespace PC.Movement
{
    public class PlayerController : MonoBehaviour
    {
        /// <summary>
        /// Upright capsule height and the upper bound for lerpedHeight, the camera height and the
        /// stand-up sphere cast.
        /// </summary>
        [BoxGroup("General Settings")]
        [SerializeField]
        public float standingHeight = 1.84f;
        /// <summary>
        /// Crouched capsule height and the lower bound for lerpedHeight and the camera height.
        /// </summary>
        [BoxGroup("General Settings")]
        [SerializeField]
        public float crouchHeight = 0.85f;
        /// <summary>
        /// Subtracted from the current Height to give EyesHeight and the yellow eye gizmo.
        /// </summary>
        [BoxGroup("General Settings")]
        [SerializeField]
        public float eyesOffset = 0.2f;
        /// <summary>
        /// Written into the capsule radius in Start. It also shifts the wall check boxes sideways
        /// and sets the sphere radius in CanStandUp.
        /// </summary>
        [BoxGroup("General Settings")]
        [SerializeField]
        public float colliderRadius = 0.38f;

        /// <summary>
        /// Full box extents. Grounded halves them for OverlapBox.
        /// </summary>
        [BoxGroup("Ground Detection")]
        [SerializeField]
        public Vector3 groundCheckSize;
        /// <summary>
        /// Added to transform.position in world space without rotation. Its absolute y plus
        /// groundCheckSize.y is the length of the slope ray in Update.
        /// </summary>
        [BoxGroup("Ground Detection")]
        [SerializeField]
        public Vector3 groundCheckOffset;
        [BoxGroup("Ground Detection")]
        [SerializeField]
        public LayerMask groundLayers;

        /// <summary>
        /// Walk and sprint speeds are applied as accelerations (ForceMode.Acceleration) through
        /// Speed, so the top speed comes from the balance with drag.
        /// </summary>
        [BoxGroup("Walk")]
        [SerializeField]
        public float walkSpeed = 2f;
        [BoxGroup("Walk")]
        [SerializeField]
        public float sprintSpeed = 4f;
        /// <summary>
        /// Used as linearDamping only when grounded and not crouching.
        /// </summary>
        [BoxGroup("Walk")]
        [SerializeField]
        public float groundDrag = 6f;

        [BoxGroup("Air and Gravity")]
        [SerializeField]
        public float airDrag = 2f;
        /// <summary>
        /// Replaces the crouch/ground multiplier in Speed whenever not Grounded, including during
        /// wall runs.
        /// </summary>
        [BoxGroup("Air and Gravity")]
        [SerializeField]
        public float airSpeedMultiplier = 0.4f;
        /// <summary>
        /// Used when no wall run or slide is active and vertical velocity is zero or upward;
        /// fallGravity covers downward motion.
        /// </summary>
        [BoxGroup("Air and Gravity")]
        [Space(20)]
        [SerializeField]
        public float riseGravity = -9.81f;
        [BoxGroup("Air and Gravity")]
        [SerializeField]
        public float fallGravity = -9.81f;

        /// <summary>
        /// Only gates recording of Space presses; wall jumps read Space directly and ignore this
        /// flag.
        /// </summary>
        [BoxGroup("Jump")]
        [SerializeField]
        public bool enableJump = true;
        /// <summary>
        /// Magnitude of the impulse in orientation space, not a height in metres; the resulting
        /// speed change depends on the Rigidbody mass.
        /// </summary>
        [BoxGroup("Jump")]
        [ShowIf("enableJump")]
        [SerializeField]
        public float jumpHeight = 1f;
        /// <summary>
        /// Extra air jumps, refilled every grounded frame and on wall-run entry. With 0, only
        /// ground and coyote jumps work.
        /// </summary>
        [BoxGroup("Jump")]
        [ShowIf("enableJump")]
        [SerializeField]
        public int jumps;
        /// <summary>
        /// Seconds after the last grounded frame during which one jump still counts as a ground
        /// jump without spending remainingJumps.
        /// </summary>
        [BoxGroup("Jump")]
        [ShowIf("enableJump")]
        [SerializeField]
        public float coyoteJumpDelay = 0.5f;
        /// <summary>
        /// Seconds a Space press stays pending. For example, a press at t=3.0 with 0.5 fires on the
        /// first frame before t=3.5 where a jump is allowed.
        /// </summary>
        [BoxGroup("Jump")]
        [ShowIf("enableJump")]
        [SerializeField]
        public float jumpBuffer = 0.5f;
        /// <summary>
        /// When false, willCrouch is always false, so slides also never start, because they only
        /// begin on crouch entry.
        /// </summary>
        [BoxGroup("Crouch")]
        [SerializeField]
        public bool enableCrouch = true;
        [BoxGroup("Crouch")]
        [ShowIf("enableCrouch")]
        [SerializeField]
        public float crouchDrag = 2f;
        /// <summary>
        /// Applies only while grounded; airborne crouching uses airSpeedMultiplier.
        /// </summary>
        [BoxGroup("Crouch")]
        [ShowIf("enableCrouch")]
        [SerializeField]
        public float crouchSpeedMultiplier = 0.4f;

        [BoxGroup("Slide")]
        [SerializeField]
        public bool enableSlide = true;
        /// <summary>
        /// Used as drag whenever sliding, both grounded and airborne.
        /// </summary>
        [BoxGroup("Slide")]
        [ShowIf("enableSlide")]
        [SerializeField]
        public float slideDrag = 2f;
        [BoxGroup("Slide")]
        [ShowIf("enableSlide")]
        [SerializeField]
        public float slideSpeedMultiplier = 0.4f;
        /// <summary>
        /// Upper end of the target range that the time since the previous slide is remapped onto
        /// for the entry impulse.
        /// </summary>
        [BoxGroup("Slide")]
        [ShowIf("enableSlide")]
        [SerializeField]
        public float slideInitialForce = 2f;
        [BoxGroup("Slide")]
        [ShowIf("enableSlide")]
        [SerializeField]
        public float slideInitialForceCooldown = 3f;
        /// <summary>
        /// Inertia must exceed this at the moment crouch starts for a slide to begin.
        /// </summary>
        [BoxGroup("Slide")]
        [ShowIf("enableSlide")]
        [SerializeField]
        public float slideEnterVelocityThreshold = 4f;
        /// <summary>
        /// A slide ends once Inertia drops below this, leaving the player crouched.
        /// </summary>
        [BoxGroup("Slide")]
        [ShowIf("enableSlide")]
        [SerializeField]
        public float slideToCrouchVelocityThreshold = 2f;
        /// <summary>
        /// Only used while sliding and grounded; an airborne slide uses fallGravity whatever its
        /// vertical direction.
        /// </summary>
        [BoxGroup("Slide")]
        [ShowIf("enableSlide")]
        [SerializeField]
        public float slideGravity = -9.81f;

        [BoxGroup("Wall Run")]
        [SerializeField]
        public bool enableWallRun = true;
        /// <summary>
        /// Takes precedence over every other gravity value while wallRunning is set.
        /// </summary>
        [BoxGroup("Wall Run")]
        [ShowIf("enableWallRun")]
        [SerializeField]
        public float wallRunGravity = -3f;
        /// <summary>
        /// Applied positive for a right wall and negative for a left wall through
        /// DesiredWallRunTilt.
        /// </summary>
        [BoxGroup("Wall Run")]
        [ShowIf("enableWallRun")]
        [SerializeField]
        public float wallRunTiltAngle = 15f;
        /// <summary>
        /// Lerp factor per second. At 60 fps, 0.1 moves tilt about 0.17% of the remaining gap each
        /// frame.
        /// </summary>
        [BoxGroup("Wall Run")]
        [ShowIf("enableWallRun")]
        [SerializeField]
        public float tiltAnimationSpeed = 0.1f;
        /// <summary>
        /// Inertia must be strictly above this to count as wall running.
        /// </summary>
        [BoxGroup("Wall Run")]
        [ShowIf("enableWallRun")]
        [SerializeField]
        public float wallRunMinInertia = 2f;
        /// <summary>
        /// Offset in orientation space, added to ±right*colliderRadius for the wall boxes. Its y
        /// alone sets the origin height of the wall normal rays.
        /// </summary>
        [BoxGroup("Wall Run")]
        [ShowIf("enableWallRun")]
        [SerializeField]
        public Vector3 wallCheckOffset;
        /// <summary>
        /// Full extents, halved for CheckBox. Half of x is also the contact-point ray length.
        /// </summary>
        [BoxGroup("Wall Run")]
        [ShowIf("enableWallRun")]
        [SerializeField]
        public Vector3 wallCheckSize;
        [BoxGroup("Wall Run")]
        [ShowIf("enableWallRun")]
        [SerializeField]
        public LayerMask wallLayers;
        [BoxGroup("Wall Run")]
        [ShowIf("enableWallRun")]
        [SerializeField]
        public float wallRunJumpVerticalForceMultiplier = 1f;
        [BoxGroup("Wall Run")]
        [ShowIf("enableWallRun")]
        [SerializeField]
        public float wallRunJumpHorizontalForceMultiplier = 1f;
        /// <summary>
        /// Scales the sideways acceleration toward the wall, which equals Speed times this value.
        /// </summary>
        [BoxGroup("Wall Run")]
        [ShowIf("enableWallRun")]
        [SerializeField]
        public float wallAttractionStrength = 1f;
        
        /// <summary>
        /// Seconds lerpedHeight takes to move one unit. With 0.5 it moves 2 units/s, so the 0.99
        /// gap between the defaults takes about 0.5 s.
        /// </summary>
        [BoxGroup("Other")]
        [SerializeField]
        public float heightAnimationSpeed = 0.5f;
        /// <summary>
        /// Layers that block standing up in CanStandUp.
        /// </summary>
        [BoxGroup("Other")]
        [SerializeField] 
        public LayerMask playerLayers;
        /// <summary>
        /// Its frictionCombine is switched between Minimum and Average on slide and grounded
        /// transitions.
        /// </summary>
        [BoxGroup("Other")]
        [SerializeField] 
        public PhysicsMaterial pMat;

        /// <summary>
        /// Source of forward/right for movement, wall checks, jump impulses and gizmos.
        /// </summary>
        [BoxGroup("References")]
        [SerializeField]
        public Transform orientation;
        [BoxGroup("References")]
        [SerializeField]
        public Transform model;
        /// <summary>
        /// Height and center are rewritten every Update from Height. Start sets the radius on the
        /// CapsuleCollider found on this GameObject, not through this field.
        /// </summary>
        [BoxGroup("References")]
        [SerializeField]
        public CapsuleCollider capsuleCollider;
        [BoxGroup("References")]
        [SerializeField]
        public Transform cameraHolder;

        /// <summary>
        /// Gates the state-transition Debug.Log calls.
        /// </summary>
        [BoxGroup("Info")]
        [SerializeField]
        public bool debug = true;
        /// <summary>
        /// Raw Left Shift state; Sprinting also requires not crouching.
        /// </summary>
        [BoxGroup("Info")]
        [SerializeField]
        public bool sprinting;
        /// <summary>
        /// Committed at the end of UpdateInput, so checks earlier in that method see last frame's
        /// value.
        /// </summary>
        [BoxGroup("Info")]
        [SerializeField]
        public bool crouching;
        [BoxGroup("Info")]
        [SerializeField]
        public bool sliding;
        [BoxGroup("Info")]
        [SerializeField]
        public float lerpedHeight;
        /// <summary>
        /// leftWall and rightWall are cached once per Update and read by ApplyMovement and the
        /// gizmos.
        /// </summary>
        [BoxGroup("Info")]
        [SerializeField]
        public bool leftWall;
        [BoxGroup("Info")]
        [SerializeField]
        public bool rightWall;
        [BoxGroup("Info")]
        [SerializeField]
        public bool wallRunning;
        [BoxGroup("Debug")]
        [ReadOnly]
        [SerializeField]
        private bool canWallRun = true;

        /// <summary>
        /// Priority order is wall run first, then slide (slideGravity on ground, fallGravity in
        /// air), then rise or fall by the sign of vertical velocity.
        /// </summary>
        private float Gravity
        {
            get
            {
                if (wallRunning)
                    return wallRunGravity;
                else if (sliding)
                    return Grounded ? slideGravity : fallGravity;
                return rb.linearVelocity.y >= 0 ? riseGravity : fallGravity;
            }
        }
        /// <summary>
        /// Each read runs a fresh OverlapBox: the offset is unrotated, the box uses the transform's
        /// rotation, and any collider on groundLayers counts.
        /// </summary>
        public static bool Grounded
        {
            get
            {
                return Physics.OverlapBox(instance.transform.position + instance.groundCheckOffset,
                           instance.groundCheckSize * 0.5f, instance.transform.rotation, instance.groundLayers).Length > 0;
            }
        }

        /// <summary>
        /// Airborne gives slideDrag or airDrag. Grounded and crouching gives slideDrag or
        /// crouchDrag. Grounded and standing gives groundDrag.
        /// </summary>
        private float Drag
        {
            get
            {
                if (!Grounded)
                    return sliding ? slideDrag : airDrag;

                if (crouching)
                    return sliding ? slideDrag : crouchDrag;
                return groundDrag;
            }
        }

        public static float WalkSpeed { get { return instance.walkSpeed; } }
        public static float SprintSpeed { get { return instance.sprintSpeed; } }
        /// <summary>
        /// With the defaults, grounded sprinting gives 4*1=4. Grounded crouching gives 2*0.4=0.8,
        /// because Sprinting is false while crouching. Airborne sprinting gives 4*0.4=1.6.
        /// </summary>
        public static float Speed { get { return (Sprinting ? instance.sprintSpeed : instance.walkSpeed) * SpeedMultiplier; } }

        public static float SpeedMultiplier
        {
            get
            {
                if (Grounded)
                    return instance.crouching ? instance.crouchSpeedMultiplier : 1f;
                return instance.airSpeedMultiplier;
            }
        }

        public static bool Sprinting { get { return instance.sprinting && !instance.crouching; } }
        /// <summary>
        /// Target height that the collider snaps to; lerpedHeight eases toward it separately.
        /// </summary>
        public static float Height { get { return instance.crouching ? instance.crouchHeight : instance.standingHeight; } }
        public static float EyesHeight { get { return Height - instance.eyesOffset; } }
        /// <summary>
        /// 0 at crouchHeight and 1 at standingHeight. For example, lerpedHeight 1.345 with the
        /// defaults gives 0.5.
        /// </summary>
        public static float LerpedHeight01
        {
            get
            {
                return Mathf.InverseLerp(instance.crouchHeight, instance.standingHeight, instance.lerpedHeight);
            }
        }
        private Rigidbody rb;

        /// <summary>
        /// horizonatalAxis and verticalAxis hold the raw Horizontal/Vertical axes read each frame.
        /// </summary>
        [BoxGroup("Debug")]
        [ReadOnly]
        [SerializeField] 
        private float xAngle, mouseVertical, mouseHorizontal, horizonatalAxis, verticalAxis;
        /// <summary>
        /// Input direction projected onto the ground plane and left unnormalized; ApplyMovement
        /// normalizes it.
        /// </summary>
        [BoxGroup("Debug")]
        [ReadOnly]
        [SerializeField]
        private Vector3 moveDirection;
        /// <summary>
        /// When the slope ray misses, the out hit stays at its default value, so this becomes the
        /// zero vector.
        /// </summary>
        [BoxGroup("Debug")]
        [ReadOnly]
        [SerializeField]
        private Vector3 groundNormal;
        /// <summary>
        /// lastRecordedForward and lastRecordedRight are captured on slide entry and returned by
        /// Forward/Right while sliding, which locks the steering axes for the slide.
        /// </summary>
        [BoxGroup("Debug")]
        [ReadOnly]
        [SerializeField]
        private Vector3 lastRecordedForward;
        [BoxGroup("Debug")]
        [ReadOnly]
        [SerializeField]
        private Vector3 lastRecordedRight;
        /// <summary>
        /// Flipped by C. Cleared by OnCrouchExit, including when a ground jump interrupts a crouch.
        /// </summary>
        [BoxGroup("Debug")]
        [ReadOnly]
        [SerializeField]
        private bool crouchToggle;
        /// <summary>
        /// Last frame's Grounded, used to detect landing and take-off edges.
        /// </summary>
        [BoxGroup("Debug")]
        [ReadOnly]
        [SerializeField]
        private bool previousGrounded;
        /// <summary>
        /// Eased toward DesiredWallRunTilt only while enableWallRun is set.
        /// </summary>
        [BoxGroup("Debug")]
        [ReadOnly]
        [SerializeField]
        public static float tilt;
        /// <summary>
        /// Starts at 0, so the first slide measures elapsed time from game start.
        /// </summary>
        [BoxGroup("Debug")]
        [ReadOnly]
        [SerializeField] 
        private float lastTimeSlide;
        [BoxGroup("Debug")]
        [ReadOnly]
        [SerializeField]
        private int remainingJumps;
        /// <summary>
        /// Time of the last Space press. Jumps reset it to -1000, which ends the buffer window.
        /// </summary>
        [BoxGroup("Debug")]
        [ReadOnly]
        [SerializeField]
        private float lastTimeJumpPress;
        [BoxGroup("Debug")]
        [ReadOnly]
        [SerializeField]
        private float lastTimeGrounded;
        /// <summary>
        /// Set by ground and coyote jumps and cleared on landing, so one airborne stretch grants at
        /// most one coyote jump.
        /// </summary>
        [BoxGroup("Debug")]
        [ReadOnly]
        [SerializeField]
        private bool coyoteJumped;
        /// <summary>
        /// Set in Awake; with several controllers the last one to wake wins.
        /// </summary>
        public static PlayerController instance;

        public static float Inertia
        {
            get
            {
                return instance.rb.linearVelocity.ToV2XZ().magnitude;
            }
        }

        // return last recorded orientation while sliding, otherwise return orientation
        public static Vector3 Forward
        {
            get
            {
                if(instance.sliding)
                    return instance.lastRecordedForward;
                return instance.orientation.forward;
            }
        }

        public static Vector3 Right
        {
            get
            {
                if(instance.sliding)
                    return instance.lastRecordedRight;
                return instance.orientation.right;
            }
        }

        /// <summary>
        /// Box centred colliderRadius to the side plus wallCheckOffset in orientation space. With
        /// radius 0.38 and zero offset, the centre is 0.38 to the right.
        /// </summary>
        public static bool IsRightWall { get { return Physics.CheckBox(instance.orientation.TransformPoint(Vector3.right * instance.colliderRadius + instance.wallCheckOffset), instance.wallCheckSize * 0.5f, instance.orientation.rotation, instance.wallLayers); } }
        public static bool IsLeftWall { get { return Physics.CheckBox(instance.orientation.TransformPoint(-Vector3.right * instance.colliderRadius + instance.wallCheckOffset), instance.wallCheckSize * 0.5f, instance.orientation.rotation, instance.wallLayers); } }

        /// <summary>
        /// Needs a wall on either side, airborne, not crouching and Inertia above
        /// wallRunMinInertia. Each call reruns all of these physics queries.
        /// </summary>
        public static bool IsWallRunning
        {
            get
            {
                return (PlayerController.IsLeftWall || PlayerController.IsRightWall) && !Grounded && !instance.crouching && Inertia > instance.wallRunMinInertia;
            }
        }

        public static bool Walking { get { return Grounded && !instance.sliding; } }
        /// <summary>
        /// True while the last Space press is within jumpBuffer seconds.
        /// </summary>
        public static bool AppendedJump { get { return Time.time < instance.lastTimeJumpPress + instance.jumpBuffer; } }

        public static bool WasCoyoteGrounded { get { return Time.time < instance.lastTimeGrounded + instance.coyoteJumpDelay; } }

        /// <summary>
        /// A right wall wins when both sides report a wall.
        /// </summary>
        public static float DesiredWallRunTilt { get { return IsWallRunning ? (IsRightWall ? instance.wallRunTiltAngle : -instance.wallRunTiltAngle) : 0; } }

        /// <summary>
        /// Raycast of length 1 to the right. The cross product with up gives a horizontal direction
        /// along the wall, flipped to match forward. For example, facing +z with wall normal
        /// (-1,0,0), the cross is (0,0,-1), its dot with forward is -1, and the result is (0,0,1).
        /// A miss gives a zero vector.
        /// </summary>
        public static Vector3 RightWallNormal
        {
            get
            {
                var from = instance.orientation.TransformPoint(instance.wallCheckOffset.y * Vector3.up);
                Physics.Raycast(new Ray(from, instance.orientation.right), out var hit, 1, instance.wallLayers);
                Debug.DrawRay(from, instance.orientation.right, Color.magenta, 1);
                var normal = Vector3.Cross(hit.normal, Vector3.up).normalized;
                return Mathf.Sign(Vector3.Dot(instance.orientation.forward, normal)) * normal;
            }
        }

        /// <summary>
        /// Ray from the right box centre, half of wallCheckSize.x long. A miss returns the default
        /// hit point, the world origin.
        /// </summary>
        public static Vector3 RightWallContactPoint
        {
            get
            {
                var from = instance.orientation.TransformPoint(Vector3.right * instance.colliderRadius + instance.wallCheckOffset);
                Physics.Raycast(new Ray(from, instance.orientation.right), out var hit, instance.wallCheckSize.x * 0.5f, instance.wallLayers);
                return hit.point;
            }
        }

        /// <summary>
        /// Mirror of RightWallNormal, casting along -right.
        /// </summary>
        public static Vector3 LeftWallNormal
        {
            get
            {
                var from = instance.orientation.TransformPoint(instance.wallCheckOffset.y * Vector3.up);
                Physics.Raycast(new Ray(from, -instance.orientation.right), out var hit, 1f, instance.wallLayers);
                Debug.DrawRay(from, -instance.orientation.right, Color.magenta, 1);
                var normal = Vector3.Cross(hit.normal, Vector3.up).normalized;
                return Mathf.Sign(Vector3.Dot(instance.orientation.forward, normal)) * normal;
            }
        }

        /// <summary>
        /// Mirror of RightWallContactPoint on the left side.
        /// </summary>
        public static Vector3 LeftWallContactPoint
        {
            get
            {
                var from = instance.orientation.TransformPoint(-Vector3.right * instance.colliderRadius + instance.wallCheckOffset);
                Physics.Raycast(new Ray(from, -instance.orientation.right), out var hit, instance.wallCheckSize.x * 0.5f, instance.wallLayers);
                return hit.point;
            }
        }

        private void Awake()
        {
            instance = this;
        }
        /// <summary>
        /// Freezing rotation keeps the physics from tipping the capsule. lerpedHeight starts fully
        /// standing so the camera begins at standing height.
        /// </summary>
        private void Start()
        {
            rb = GetComponent<Rigidbody>();
            rb.freezeRotation = true;

            GetComponent<Collider>().GetComponent<CapsuleCollider>().radius = colliderRadius;

            lerpedHeight = standingHeight;
        }
        // Update is called once per frame
        void Update()
        {
            // UpdateInput runs first so crouching, sliding and the jump press time are settled
            // before drag, height, gravity and jumps read them.
            UpdateInput();

            ApplyDrag();

            UpdateHeight();

            CalculateCameraHolderHeight();

            // Refilled every grounded frame, so air jumps only count down once airborne.
            if (Grounded)
            {
                lastTimeGrounded = Time.time;
                remainingJumps = jumps;
            }

            leftWall = IsLeftWall;
            rightWall = IsRightWall;

            if (enableWallRun)
            {
                UpdateWallRunning();
                tilt = Mathf.Lerp(tilt, DesiredWallRunTilt, tiltAnimationSpeed * Time.deltaTime);
            }

            // The collider snaps to the target height with its centre at half height, keeping the
            // bottom at the transform pivot while only the camera eases.
            capsuleCollider.height = Height;
            capsuleCollider.center = new Vector3(0, Height / 2, 0);
            Physics.gravity = new Vector3(0, Gravity, 0);

            // Looks straight down just past the ground box. Its hit normal bends the movement
            // direction along slopes.
            Physics.Raycast(transform.position, -transform.up, out var slopeHit, Mathf.Abs(groundCheckOffset.y) + groundCheckSize.y, groundLayers);
            groundNormal = slopeHit.normal;

            // non slide velocity
            moveDirection = Vector3.ProjectOnPlane(Forward * verticalAxis + Right * horizonatalAxis, groundNormal);

            // While wall running, Space fires a wall jump immediately and the buffer is not
            // consumed. Otherwise a buffered press tries ground, then coyote, then air jumps. For
            // example, leaving a ledge at t=10 with 0.5 delay, a press at 10.3 is a coyote jump
            // and one at 10.4 needs remainingJumps.
            if (wallRunning && enableWallRun)
            {
                if (Input.GetKeyDown(KeyCode.Space))
                    TryWallJump();
            }
            else if (AppendedJump)
            {
                if (Grounded)
                {
                    // Marking coyoteJumped on a real ground jump stops the coyote window from
                    // granting a second free jump after take-off.
                    coyoteJumped = true;
                    GroundJump();
                }
                else if(WasCoyoteGrounded && coyoteJumped == false)
                {
                    coyoteJumped = true;
                    GroundJump();
                }
                else if(remainingJumps > 0)
                {
                    remainingJumps--;
                    GroundJump();
                }
            }

            UpdateRotation();
        }

        /// <summary>
        /// Forces are applied at the physics rate using the moveDirection computed in the latest
        /// Update.
        /// </summary>
        void FixedUpdate()
        {
            ApplyMovement();
        }

        /// <summary>
        /// Editor-only drawing. Red spheres mark the wall check centres, then everything after the
        /// matrix change is drawn in orientation space, so orientation must be assigned even
        /// outside play mode.
        /// </summary>
        private void OnDrawGizmos()
        {
            if (instance != null)
            {
                Gizmos.color = Color.red;
                Gizmos.DrawWireSphere(instance.orientation.TransformPoint(Vector3.right * instance.colliderRadius + instance.wallCheckOffset), 0.2f);
                Gizmos.DrawWireSphere(instance.orientation.TransformPoint(-Vector3.right * instance.colliderRadius + instance.wallCheckOffset), 0.2f);
            }

            Gizmos.matrix = orientation.localToWorldMatrix;

            Gizmos.color = Color.cyan;
            Gizmos.DrawWireCube(groundCheckOffset, groundCheckSize);

            Gizmos.color = Color.magenta; // implies crouch heigt
            Gizmos.DrawWireCube(Vector3.up * crouchHeight, new Vector3(.5f, .1f, .5f));

            if (crouching)
            {
                Gizmos.DrawLine(Vector3.up * crouchHeight, Vector3.up * (standingHeight));
            }

            Gizmos.color = Color.yellow; // implies eyes/head height
            Gizmos.DrawWireCube(Vector3.up * ((crouching ? crouchHeight : standingHeight) - eyesOffset), new Vector3(.3f, .1f, .3f));

            Gizmos.color = Color.cyan;
            Gizmos.DrawWireCube(Vector3.right * colliderRadius + wallCheckOffset, wallCheckSize);
            Gizmos.DrawWireCube(Vector3.left * colliderRadius + wallCheckOffset, wallCheckSize);

            // Uses the rightWall/leftWall values cached in Update and draws the wall-normal and
            // contact rays, which stay visible for 5 seconds.
            if (rightWall)
            {
                Debug.DrawRay(RightWallContactPoint + Vector3.up * 0.5f, RightWallNormal - Vector3.up * .5f, Color.red, 5);
                Debug.DrawRay(RightWallContactPoint - Vector3.up * 0.5f, RightWallNormal + Vector3.up * .5f, Color.red, 5);
            }

            if (leftWall)
            {
                Debug.DrawRay(LeftWallContactPoint + Vector3.up * 0.5f, LeftWallNormal - Vector3.up * .5f, Color.red, 5);
                Debug.DrawRay(LeftWallContactPoint - Vector3.up * 0.5f, LeftWallNormal + Vector3.up * .5f, Color.red, 5);
            }
        }

        /// <summary>
        /// Calls the enter/exit hooks only on a change, then stores the current state.
        /// </summary>
        private void UpdateWallRunning()
        {
            if (wallRunning && !IsWallRunning)
                OnWallRunExit();

            else if (!wallRunning && IsWallRunning)
                OnWallRunEnter();

            wallRunning = IsWallRunning;
        }

        /// <summary>
        /// The model copies the orientation rotation, and this transform keeps only its yaw.
        /// </summary>
        private void UpdateRotation()
        {
            model.rotation = orientation.rotation;
            transform.localRotation = Quaternion.Euler(0, transform.localEulerAngles.y, 0);
        }

        /// <summary>
        /// Moves linearly at 1/heightAnimationSpeed units per second toward crouch or standing,
        /// then clamps to that range.
        /// </summary>
        private void UpdateHeight()
        {
            lerpedHeight += Time.deltaTime / heightAnimationSpeed * (crouching ? -1 : 1);
            lerpedHeight = Mathf.Clamp(lerpedHeight, crouchHeight, standingHeight);
        }

        /// <summary>
        /// Refilling jumps on wall contact allows air jumps again after leaving the wall.
        /// </summary>
        private void OnWallRunEnter()
        {
            if (debug)
                Debug.Log("Wall run started");

            remainingJumps = jumps; // reset jump counter
        }

        private void OnWallRunExit()
        {
            if (debug)
                Debug.Log("Wall run ended");
        }

        private void OnCrouchEnter()
        {
            if (debug)
                Debug.Log("Entered crouch.");
        }

        /// <summary>
        /// Clearing the toggle means the next UpdateInput stands up unless Ctrl is held or the
        /// ceiling blocks it.
        /// </summary>
        private void OnCrouchExit()
        {
            crouchToggle = false;
            if (debug)
                Debug.Log("Exit crouch.");
        }

        private void OnSlideEnter()
        {
            if (debug)
                Debug.Log("Entered slide.");

            // The slide direction is frozen here for Forward/Right and the slide force.
            lastRecordedForward = orientation.forward;
            lastRecordedRight = orientation.right;

            sliding = true;

            // Minimum uses the lower of the two friction values, so the body keeps momentum.
            pMat.frictionCombine = PhysicsMaterialCombine.Minimum;

            // initial force (giving bigger stratup momentum)
            var force = Extension.Remap(Time.time - lastTimeSlide, 0, 5, 0, slideInitialForce);
            // The impulse follows the normalized input direction; with no input, moveDirection is
            // zero and no push is given.
            rb.AddForce(moveDirection.normalized * force, ForceMode.Impulse);

            lastTimeSlide = Time.time;
        }

        private void OnSlideExit()
        {
            if (debug)
                Debug.Log("Exit slide.");
            sliding = false;
            // Restores Average even if airborne, where OnGroundedExit had set Minimum.
            pMat.frictionCombine = PhysicsMaterialCombine.Average;
        }

        private void OnGroundedEnter()
        {
            pMat.frictionCombine = PhysicsMaterialCombine.Average;
            // Landing re-arms the coyote jump.
            coyoteJumped = false;
        }

        private void OnGroundedExit()
        {
            pMat.frictionCombine = PhysicsMaterialCombine.Minimum;
        }

        private void CalculateCameraHolderHeight()
        {
            // mathf.smoothStep will cause camera + player repostions while falling
            // we probably wont stay on ground leading to lerping to weird heights
            cameraHolder.localPosition = new Vector3(0, Mathf.SmoothStep(crouchHeight, standingHeight, LerpedHeight01), 0);
        }

        /// <summary>
        /// Pushes up and away from the wall side in orientation space. For example, with a right
        /// wall, jumpHeight 1 and both multipliers 1, the local impulse is (-1,1,0).
        /// TransformVector also applies the orientation's scale. Callers ignore the return value.
        /// </summary>
        private bool TryWallJump() // we can add momentun
        {
            if (!wallRunning)
                return false;

            lastTimeJumpPress = -1000;

            var force = Vector3.up * jumpHeight;

            if (IsRightWall)
            {
                force = Vector3.up * jumpHeight * wallRunJumpVerticalForceMultiplier
                    + Vector3.left * jumpHeight * wallRunJumpHorizontalForceMultiplier;
            }
            else if (IsLeftWall)
            {
                force = Vector3.up * jumpHeight * wallRunJumpVerticalForceMultiplier
                    + Vector3.right * jumpHeight * wallRunJumpHorizontalForceMultiplier;
            }

            rb.AddForce(orientation.TransformVector(force), ForceMode.Impulse);

            return true;
        }

        private void GroundJump()
        {
            // Consumes the jump buffer so the same press cannot fire again.
            lastTimeJumpPress = -1000;

            var force = Vector3.up * jumpHeight;
            // Only the toggle is cleared here; crouching and sliding stay set until the next
            // UpdateInput recomputes them.
            if (crouching)
                OnCrouchExit();

            // While falling, vertical speed is cut to 30% so the impulse is not cancelled. For
            // example, -10 becomes -3 before the push.
            if (rb.linearVelocity.y < 0)
            {
                rb.linearVelocity = new Vector3(rb.linearVelocity.x, rb.linearVelocity.y * .3f, rb.linearVelocity.z);
            }
            rb.AddForce(orientation.TransformVector(force), ForceMode.Impulse);
        }

        private void ApplyDrag()
        {
            rb.linearDamping = Drag;
        }

        public void ApplyMovement()
        {
            // slide force
            if (sliding)
            {
                var projection = Vector3.ProjectOnPlane(lastRecordedForward, groundNormal);
                // Fixed magnitude 5 along the average of the recorded forward and its ground
                // projection, ignoring input. On flat ground both are equal, so the push goes
                // straight along the recorded forward.
                rb.AddForce((projection + lastRecordedForward).normalized * 5, ForceMode.Force);
            }
            else // move
            {
                // Normalizing keeps diagonal input from accelerating faster than straight input.
                rb.AddForce(moveDirection.normalized * Speed, ForceMode.Acceleration);
                if (wallRunning && enableWallRun)
                {
                    // Pulls toward the wall side cached this frame; left is checked first.
                    if (leftWall)
                        rb.AddForce(-orientation.right * Speed * wallAttractionStrength, ForceMode.Acceleration);
                    else if (rightWall)
                        rb.AddForce(orientation.right * Speed * wallAttractionStrength, ForceMode.Acceleration);
                }
            }
        }

        /// <summary>
        /// Theoritcally, it should work when wanting to stand up, because it checks by half of the capsule cast up
        /// and there shouldnoly be space, if the maight actually be space, the player should be able to stand up anyways
        /// </summary>
        private bool CanStandUp()
        {
            // Being already upright always allows standing.
            if (!crouching)
                return true;

            var margin = 0.5f;
            // With the defaults, the sphere starts 0.35 above the pivot and travels 1.49, so its
            // centre reaches 1.84. Colliders the sphere starts inside are not reported by
            // SphereCast.
            var ray = new Ray(transform.position + (crouchHeight - margin) * Vector3.up, Vector3.up);
            return !Physics.SphereCast(ray, colliderRadius, standingHeight - crouchHeight + margin, playerLayers);
        }

        /// <summary>
        /// Decides crouch, ends slow slides and fires crouch and slide transitions. It then detects
        /// grounded edges, reads the axes, commits crouching and records Space presses.
        /// </summary>
        void UpdateInput()
        {
            sprinting = Input.GetKey(KeyCode.LeftShift);

            if (Input.GetKeyDown(KeyCode.C) && enableCrouch)
                crouchToggle = !crouchToggle;
            // A blocked head space forces crouching. CanStandUp reads last frame's crouching,
            // since crouching is only committed below.
            var willCrouch = (Input.GetKey(KeyCode.LeftControl) || crouchToggle || !(CanStandUp())) && enableCrouch;

            // The speed check runs before the crouch transitions, so a slide can end while the
            // crouch continues.
            if (sliding && Inertia < slideToCrouchVelocityThreshold)
                OnSlideExit();

            if (willCrouch && !crouching)
            {
                OnCrouchEnter();

                // Slides can only start on the frame crouch begins, never mid-crouch.
                if (Inertia > slideEnterVelocityThreshold && enableSlide)
                    OnSlideEnter();
            }
            else if (!willCrouch && crouching)
            {
                if (sliding)
                    OnSlideExit();

                OnCrouchExit();
            }
            if (Grounded)
                lastTimeGrounded = Time.time;

            // previousGrounded is updated below, so these edges fire once per take-off or landing.
            if (Grounded && !previousGrounded)
                OnGroundedEnter();

            if (!Grounded && previousGrounded)
                OnGroundedExit();

            // movement, jump
            horizonatalAxis = Input.GetAxisRaw("Horizontal");
            verticalAxis = Input.GetAxisRaw("Vertical");

            // Committed after the transitions so their checks compared against the previous state.
            crouching = willCrouch;
            previousGrounded = Grounded;

            // Only records the time; Update decides whether the buffered press becomes a jump.
            if (Input.GetKeyDown(KeyCode.Space) && enableJump)
                lastTimeJumpPress = Time.time;

        }
    }
}
