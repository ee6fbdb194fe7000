/*
 * Moves a first-person player with a CharacterController and drives its camera effects. Update
 * calls PlayerMovement once per frame. PlayerMovement applies walking input and slope pull, then
 * runs the handlers in a fixed order: speed and sprint FOV, jump, crouch, four direction dashes,
 * wall run and wall detection. Last, it eases the controller height toward targetHeight. The
 * handlers share state through fields: targetHeight and defaultPosY set body and camera rest
 * height, currentDashTime is one counter for all four dashes, and jumpMultiplier depends on what
 * the controller last touched.
 */
using UnityEngine;
using System.Collections;

public class PlayerMove : MonoBehaviour
{
    /// <summary>
    /// Double-tap timers for forward, right, left and back: the seconds left in which a second
    /// press of the same key counts as a double tap.
    /// </summary>
    private float buttonCooler = doublePressTime;
    private float buttonCoolerR = doublePressTime;
    private float buttonCoolerL = doublePressTime;
    private float buttonCoolerS = doublePressTime;


    /// <summary>
    /// Presses of each key seen inside its current window; each resets to 0 once its timer runs
    /// out.
    /// </summary>
    int buttonCount;
    int buttonCountR;
    int buttonCountL;
    int buttonCountS;
    const float doublePressTime = 0.2f;

    [SerializeField] string horizontalInputName;
    [SerializeField] string verticalInputName;

    // for the camera FOV animation
    public Camera mainCam;
    /// <summary>
    /// Field of view read in Awake; the sprint and dash targets are multiples of it.
    /// </summary>
    float normFOV;

    /// <summary>
    /// Multipliers on normFOV: a sprintFOV of 1.2 with a normFOV of 60 aims the sprint view at 72.
    /// </summary>
    public float sprintFOV, dashFOV;

    public float sprintSpeedy, dashSpeedy;

    //the player movement
    [SerializeField] float walkSpeed, runSpeed, runBuildUpSpeed;
    [SerializeField] KeyCode runKey;
    

    /// <summary>
    /// Eased toward walkSpeed or runSpeed in SetMovementSpeed rather than set directly.
    /// </summary>
    float movementSpeed;
    public bool isRunning;

    //keeping the player on the charController
    [SerializeField] float slopeForce;
    [SerializeField] float slopeForceRayLength;

    CharacterController charController;

    //jumping
    [SerializeField] AnimationCurve jumpFallOff;
    [SerializeField] float jumpMultiplier;
    [SerializeField] KeyCode jumpKey;

    bool isJumping;

    //crouching
    [SerializeField] float debugSpeedCrouch;
    /// <summary>
    /// Height the controller eases toward at the end of each PlayerMovement call: 2 standing, 0.2
    /// crouched, 0 while dashing.
    /// </summary>
    float targetHeight = 2f;
    bool isCrouched;
    [SerializeField] KeyCode crouchKey;

    //Dashing
    public Vector3 moveDir;
    public float dashDistance = 10f;
    /// <summary>
    /// This is not seconds. currentDashTime gains dashStopSpeed each sixtieth of a second, so a dash
    /// lasts 1 / 0.1 = 10 sixtieths (10 frames at 60 fps) whatever the frame rate.
    /// </summary>
    public const float maxDashTime = 1f;
    public float dashStopSpeed = 0.1f;
    /// <summary>
    /// A handler resets this to 0 when a dash starts. All four dash handlers share it, so starting
    /// one dash restarts the timing of any other dash still running.
    /// </summary>
    float currentDashTime = maxDashTime;
    float dashSpeed = 6;
    public bool isSliding;


    [SerializeField] KeyCode slideKey;
    public bool isSlidingRight;
    float lastPressedRight;

    public bool isSlidingLeft;
    float lastPressedLeft;

    public bool isSlidingBack;
    float lastPressedBack;

    //Wallrun
    [SerializeField] KeyCode wallRunKey;

    public LayerMask isThisaWall;
    public float wallRunForce, maxWallRunTime, maxWallRunSpeed;

    bool isWallRight, isWallLeft;
    bool isWallRunning;

    public float maxWallRunTilt;

    public float wallRunCameraTilt, tiltAngle = 30f;

    public float tiltSpeed = 60f;

    public Transform orientation;



    //move head while moving
    public float walkingBobbingSpeed = 14f;
    public float bobbingAmount = 0.05f;
    public float bobbingAmountWalk = 0.035f;    

    /// <summary>
    /// Camera's local rest height, lowered while crouched (0.2) or dashing (0.3); head bobbing
    /// oscillates around it.
    /// </summary>
    float defaultPosY = 0.473f;
    /// <summary>
    /// Phase of the head-bob sine wave; it grows only while running.
    /// </summary>
    float timer = 0;

    void Awake()
    {
        charController = GetComponent<CharacterController>();
        // Read once here, so later FOV easing returns to this starting value.
        normFOV = mainCam.fieldOfView;

        defaultPosY = 0.473f;

    }

    // Update is called once per frame
    void Update()
    {
        PlayerMovement();
    }

    void PlayerMovement()
    {
        float horizontalInput = Input.GetAxis(horizontalInputName);
        float verticalInput = Input.GetAxis(verticalInputName);

        Vector3 forwardMovement = transform.forward * verticalInput;
        Vector3 rightMovement = transform.right * horizontalInput;

        // Input is clamped to length 1 so diagonals are not faster: (1,1) has length 1.41 and
        // becomes (0.71,0.71). SimpleMove also applies gravity. movementSpeed here is last frame's
        // value, since SetMovementSpeed runs below.
        charController.SimpleMove(Vector3.ClampMagnitude(forwardMovement + rightMovement, 1.0f) * movementSpeed);

        // On a slope while moving, an extra downward push keeps the controller on the ground: half
        // the height times slopeForce, per second.
        if((verticalInput != 0 || horizontalInput != 0) && OnSlope())
        {
            charController.Move(Vector3.down * charController.height / 2 * slopeForce * Time.deltaTime);
        }

        SetMovementSpeed();
        JumpInput();
        CrouchInput();
        SlideInput();
        SlideRightInput();
        SlideLeftInput();
        SlideBackInput();
        WallRunInput();
        CheckForWall();

        // Runs after all handlers, so it uses the targetHeight they chose this frame.
        charController.height = Mathf.Lerp(charController.height, targetHeight, debugSpeedCrouch * Time.deltaTime);
    }   

    void SetMovementSpeed()
    {
        // Sprinting eases speed toward runSpeed and FOV toward normFOV * sprintFOV, and advances
        // the bob phase; runBuildUpSpeed also sets how fast speed returns to walkSpeed.
        if (Input.GetKey(runKey))
        {           
            isRunning = true;
            movementSpeed = Mathf.Lerp(movementSpeed, runSpeed, Time.deltaTime * runBuildUpSpeed);

            mainCam.fieldOfView = Mathf.Lerp(mainCam.fieldOfView, normFOV * sprintFOV, Time.deltaTime * sprintSpeedy);

            timer += Time.deltaTime * walkingBobbingSpeed;
            mainCam.transform.localPosition = new Vector3(mainCam.transform.localPosition.x, defaultPosY + Mathf.Sin(timer) * bobbingAmount, mainCam.transform.localPosition.z);
        }
        else
        {
            isRunning = false;
            movementSpeed = Mathf.Lerp(movementSpeed, walkSpeed, Time.deltaTime * runBuildUpSpeed);

            mainCam.fieldOfView = Mathf.Lerp(mainCam.fieldOfView, normFOV, Time.deltaTime * 2);
            
            //Fixes odd lerp inbetween bobbing amounts
            timer = 0;
            mainCam.transform.localPosition = new Vector3(mainCam.transform.localPosition.x, Mathf.Lerp(mainCam.transform.localPosition.y, defaultPosY, Time.deltaTime * walkingBobbingSpeed), mainCam.transform.localPosition.z);
        }
    }

    void HeadBob()
    {
        if(isRunning)
        {
            timer += Time.deltaTime * walkingBobbingSpeed;
            mainCam.transform.localPosition = new Vector3(mainCam.transform.localPosition.x, defaultPosY + Mathf.Sin(timer) * bobbingAmountWalk, mainCam.transform.localPosition.z);
        }
        else
        {
            timer = 0;
            mainCam.transform.localPosition = new Vector3(mainCam.transform.localPosition.x, Mathf.Lerp(mainCam.transform.localPosition.y, defaultPosY, Time.deltaTime * walkingBobbingSpeed), mainCam.transform.localPosition.z);
        }
    }

    /// <summary>
    /// A ray cast down from the controller's position, of length height / 2 * slopeForceRayLength;
    /// with height 2 and a factor of 1.5 it reaches 1.5 units. Any hit whose normal is not exactly
    /// straight up counts as a slope, and a jump in progress never does.
    /// </summary>
    bool OnSlope()
    {
        if (isJumping)
            return false;

        RaycastHit hit;
        if(Physics.Raycast(transform.position, Vector3.down, out hit, charController.height / 2 * slopeForceRayLength))
        {
            if (hit.normal != Vector3.up)
                return true;
        }

        return false;
    }

    void JumpInput()
    {
        // isJumping blocks a new jump until JumpEvent finishes, so only one jump coroutine runs at
        // a time.
        if(Input.GetKeyDown(jumpKey) && !isJumping)
        {
            isJumping = true;
            StartCoroutine(JumpEvent());
        }
    }

    void CrouchInput()
    {
        if(Input.GetKeyDown(crouchKey))
        {
            // Each press toggles the crouch; CheckCrouch then sets the target and camera heights.
            isCrouched = !isCrouched;

            CheckCrouch();
        }
    }

    void CheckCrouch()
    {
        if(isCrouched)
        {
            targetHeight = 0.2f;
            defaultPosY = 0.2f;
        }
        else
        {
            defaultPosY = 0.473f;
            targetHeight = 2f;
        }
    }

    void SlideInput()
    {
        // The first tap of W opens a doublePressTime window and counts 1. A second tap while the
        // window is open toggles the forward dash and restarts currentDashTime. Example: taps 0.15
        // s apart dash; taps 0.25 s apart do not, because the count resets once the timer reaches
        // zero.
        if (Input.GetKeyDown(KeyCode.W))
        {
            if (buttonCooler > 0 && buttonCount == 1)
            {
                isSliding = !isSliding;
                currentDashTime = 0;
            }
            else
            {
                buttonCooler = doublePressTime;
                buttonCount += 1;
            }
        }

        if (buttonCooler > 0)
            buttonCooler -= 1 * Time.deltaTime;
        else
            buttonCount = 0;

        // Holding W and pressing slideKey toggles the dash directly, without a double tap.
        if (Input.GetKeyDown(slideKey) && Input.GetKey(KeyCode.W))
        {
            isSliding = !isSliding;
            currentDashTime = 0;
        }

        if (isSliding)
        {
            // While the shared counter is below maxDashTime, the dash moves the controller and
            // lowers the body. The first frame at or above it restores standing heights, clears
            // any crouch and ends the dash.
            if (currentDashTime < maxDashTime)
            {
                moveDir = transform.forward * dashDistance;
                targetHeight = 0;
                defaultPosY = 0.3f;
                // Travel is 10 * 6 = 60 units per second for 1/6 s. That covers 10 units at any
                // frame rate.
                charController.Move(moveDir * Time.deltaTime * dashSpeed);
                currentDashTime += dashStopSpeed * 60f * Time.deltaTime;

                mainCam.fieldOfView = Mathf.Lerp(mainCam.fieldOfView, normFOV * dashFOV, Time.deltaTime * dashSpeedy);
            }
            else
            {
                // The end of a dash returns to standing height, out of a crouch too.
                targetHeight = 2f;
                defaultPosY = 0.473f;
                moveDir = Vector3.zero;
                isCrouched = false;

                mainCam.fieldOfView = Mathf.Lerp(mainCam.fieldOfView, normFOV, Time.deltaTime * 5f);

                isSliding = false;
            }
        }
    }

    void SlideRightInput()
    {
        // Same double-tap and slideKey logic as the forward dash, on D and along transform.right.
        if (Input.GetKeyDown(KeyCode.D))
        {
            if (buttonCoolerR > 0 && buttonCountR == 1)
            {
                isSlidingRight = !isSlidingRight;
                currentDashTime = 0;
            }
            else
            {
                buttonCoolerR = doublePressTime;
                buttonCountR += 1;
            }
        }

        if (buttonCoolerR > 0)
            buttonCoolerR -= 1 * Time.deltaTime;
        else
            buttonCountR = 0;


        if (Input.GetKeyDown(slideKey) && Input.GetKey(KeyCode.D))
        {
            isSlidingRight = !isSlidingRight;
            currentDashTime = 0;
        }
        


        if (isSlidingRight)
        {
            if (currentDashTime < maxDashTime)
            {
                mainCam.fieldOfView = Mathf.Lerp(mainCam.fieldOfView, normFOV * dashFOV, Time.deltaTime * dashSpeedy);
                moveDir = transform.right * dashDistance;
                targetHeight = 0;
                defaultPosY = 0.3f;
                charController.Move(moveDir * Time.deltaTime * dashSpeed);
                currentDashTime += dashStopSpeed * 60f * Time.deltaTime;
            }
            else
            {
                targetHeight = 2f;
                defaultPosY = 0.473f;
                moveDir = Vector3.zero;
                isCrouched = false;

                mainCam.fieldOfView = Mathf.Lerp(mainCam.fieldOfView, normFOV, Time.deltaTime * 5f);

                isSlidingRight = false;
            }
        }
    }

    void SlideLeftInput()
    {
        // Mirror of the right dash on A; negating dashDistance points moveDir along
        // -transform.right.
        if(Input.GetKeyDown(KeyCode.A))
        {
            if (buttonCoolerL > 0 && buttonCountL == 1)
            {
                isSlidingLeft = !isSlidingLeft;
                currentDashTime = 0;
            }
            else
            {
                buttonCoolerL = doublePressTime;
                buttonCountL += 1;
            }
        }

        if (buttonCoolerL > 0)
            buttonCoolerL -= 1 * Time.deltaTime;
        else
            buttonCountL = 0;


        if (Input.GetKeyDown(slideKey) && Input.GetKey(KeyCode.A))
        {
            isSlidingLeft = !isSlidingLeft;
            currentDashTime = 0;
        }


        if (isSlidingLeft)
        {
            if (currentDashTime < maxDashTime)
            {
                mainCam.fieldOfView = Mathf.Lerp(mainCam.fieldOfView, normFOV * dashFOV, Time.deltaTime * dashSpeedy);
                moveDir = transform.right * -dashDistance;
                targetHeight = 0;
                defaultPosY = 0.3f;
                charController.Move(moveDir * Time.deltaTime * dashSpeed);
                currentDashTime += dashStopSpeed * 60f * Time.deltaTime;
            }
            else
            {
                targetHeight = 2f;
                defaultPosY = 0.473f;
                moveDir = Vector3.zero;
                isCrouched = false;

                mainCam.fieldOfView = Mathf.Lerp(mainCam.fieldOfView, normFOV, Time.deltaTime * 5f);

                isSlidingLeft = false;
            }
        }
    }
        void SlideBackInput()
    {
        // Back dash on S, moving along -transform.forward with the same timing and height changes.
        if (Input.GetKeyDown(KeyCode.S))
        {
            if (buttonCoolerS > 0 && buttonCountS == 1)
            {
                isSlidingBack = !isSlidingBack;
                currentDashTime = 0;
            }
            else
            {
                buttonCoolerS = doublePressTime;
                buttonCountS += 1;
            }
        }

        if (buttonCoolerS > 0)
            buttonCoolerS -= 1 * Time.deltaTime;
        else
            buttonCountS = 0;


        if (Input.GetKeyDown(slideKey) && Input.GetKey(KeyCode.S))
        {
            isSlidingBack = !isSlidingBack;
            currentDashTime = 0;
        }


        if (isSlidingBack)
        {
            if (currentDashTime < maxDashTime)
            {
                mainCam.fieldOfView = Mathf.Lerp(mainCam.fieldOfView, normFOV * dashFOV, Time.deltaTime * dashSpeedy);
                moveDir = transform.forward * -dashDistance;
                targetHeight = 0;
                defaultPosY = 0.3f;
                charController.Move(moveDir * Time.deltaTime * dashSpeed);
                currentDashTime += dashStopSpeed * 60f * Time.deltaTime;
            }
            else
            {
                targetHeight = 2f;
                defaultPosY = 0.473f;
                moveDir = Vector3.zero;
                isCrouched = false;

                mainCam.fieldOfView = Mathf.Lerp(mainCam.fieldOfView, normFOV, Time.deltaTime * 5f);               

                isSlidingBack = false;
            }
        }
    }



    /// <summary>
    /// The wall flags come from the previous frame, since CheckForWall runs after this in
    /// PlayerMovement.
    /// </summary>
    void WallRunInput()
    {
        if (Input.GetKey(wallRunKey) && isWallRight)
            StartWallRun();
        if (Input.GetKey(wallRunKey) && isWallLeft)
            StartWallRun();
    }

    void StartWallRun()
    {
        isWallRunning = true;

        // Only W or S moves along the wall, at wallRunForce * 3 units per second: a wallRunForce
        // of 5 gives 15. Only forward runs call Lean, with +tiltAngle for a right wall and
        // -tiltAngle for a left one.
        if(isWallRight && Input.GetKey(KeyCode.W))
        {
            charController.Move(transform.forward * wallRunForce * 3 * Time.deltaTime);
            Lean(tiltAngle);
        }
        if (isWallLeft && Input.GetKey(KeyCode.W))
        {
            charController.Move(transform.forward * wallRunForce * 3 * Time.deltaTime);
            Lean(-tiltAngle);
        }

        if (isWallRight && Input.GetKey(KeyCode.S))
        {
            charController.Move(-transform.forward * wallRunForce * 3 * Time.deltaTime);
        }
        if (isWallLeft && Input.GetKey(KeyCode.S))
        {
            charController.Move(-transform.forward * wallRunForce * 3 * Time.deltaTime);
        }
    }
    void StopWallRun()
    {
        isWallRunning = false;
        Lean(0);
    }

    void CheckForWall()
    {
        // Rays of length 1 from the player's position along the orientation's right and left,
        // hitting only isThisaWall layers.
        isWallRight = Physics.Raycast(transform.position, orientation.right, 1f, isThisaWall);
        isWallLeft = Physics.Raycast(transform.position, -orientation.right, 1f, isThisaWall);
        // Away from the wall, or with the wall-run key let go, the run stops. Lean turns at most
        // tiltSpeed degrees per second, so straightening needs this call on each later frame.
        // With the defaults, 30° at 60°/s takes 0.5 s.
        if ((!isWallLeft && !isWallRight) || !Input.GetKey(wallRunKey))
            StopWallRun();
    }

    /// <summary>
    /// Keeps the current x and y Euler angles and turns z toward tilt, by at most tiltSpeed *
    /// deltaTime degrees per call.
    /// </summary>
    void Lean(float tilt)
    {
        var currentEulerAngles = transform.localRotation.eulerAngles;
        currentEulerAngles.z = tilt;
        var targetRotation = Quaternion.Euler(currentEulerAngles);

        var rotationThisFrame = tiltSpeed * Time.deltaTime;

        transform.localRotation = Quaternion.RotateTowards(transform.localRotation, targetRotation, rotationThisFrame);
    }

    private void OnControllerColliderHit(ControllerColliderHit hit)
    {
        // The new jumpMultiplier stays until another tagged hit changes it. It applies to later
        // jumps and also mid-jump, since JumpEvent reads it every frame.
        switch(hit.gameObject.tag)
        {
            case "JumpPad":
                jumpMultiplier = 15;
                break;

            case "Walls":
                jumpMultiplier = 5;

                break;
        }        
    }

    IEnumerator JumpEvent()
    {
        // Raising the slope limit to 90 during the jump keeps slopes from blocking its upward
        // moves; landing sets it to 45.
        charController.slopeLimit = 90.0f;
        float timeInAir = 0.0f;

        // Each frame, upward speed is the curve's value at the seconds spent in the air, times
        // jumpMultiplier. The do-while moves at least once, so starting grounded does not end the
        // jump before lift-off. The jump ends on landing, or when collisionFlags is exactly Above,
        // a head hit with no side contact.
        do
        {
            float jumpForce = jumpFallOff.Evaluate(timeInAir);
            charController.Move(Vector3.up * jumpForce * jumpMultiplier * Time.deltaTime);
            timeInAir += Time.deltaTime;

            yield return null;

        } while (!charController.isGrounded && charController.collisionFlags != CollisionFlags.Above);

        charController.slopeLimit = 45.0f;
        isJumping = false;
    }

    IEnumerator CameraReset()
    {
        // Zeroes the player's world rotation, including any lean, in one step.
        transform.eulerAngles = new Vector3(0, 0, 0);
        yield return null;
    }
}
