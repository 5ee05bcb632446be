/*
 * Drives a physics-based ball from keyboard, on-screen slider and arrow-button input, turns a
 * camera pivot, handles jumping and refreshes the gold and diamond labels. Each Update first moves
 * the pivot found as "CamRotatePoint" onto the ball, then runs InputHandle, GoldLabel, CamRotate
 * and Keyboard in that order. Movement forces are applied along the pivot's right and forward
 * axes, so turning the pivot changes which way the same input pushes the ball. Scene objects are
 * looked up by name every frame. The public flags canMove and canJump gate movement and jumping,
 * and Finish clears canMove when the level ends.
 */
using UnityEngine;
using GoogleMobileAds.Api;

[RequireComponent(typeof(MainCharacterController))]
public class MainPlayer3D : MonoBehaviour
{
	/// <summary>
	/// Cached in Awake; its Velocity x and z components are the starting values that every Lerp in
	/// the movement code blends from.
	/// </summary>
	MainCharacterController _controller;
    /// <summary>
    /// Gold and diamond counts, shown by GoldLabel each frame; StarChecker reads both to compute
    /// the final score.
    /// </summary>
    public int gAmount; public int dAmount;
	/// <summary>
	/// turnSpeed is in degrees per second and is scaled by Time.deltaTime when the ball is tilted
	/// in the air; horTurn and forwTurn are the per-axis factors for that tilt, reset to 0 in
	/// Awake.
	/// </summary>
	float turnSpeed = 360; float horTurn; float forwTurn;
    /// <summary>
    /// canMove gates every input force; canJump allows one jump and is cleared when the jump force
    /// is applied.
    /// </summary>
    public bool canJump; public bool canMove;
    public GameObject camObj;
    /// <summary>
    /// When true, a jump is requested on the next CamRotate call without pressing Space; it is
    /// cleared when the jump fires.
    /// </summary>
    public bool jumpAction;
    /// <summary>
    /// Awake overwrites this with defaultGroundedSpeed, replacing its own initializer and any
    /// Inspector value; the movement code reads defaultGroundedSpeed, not this field.
    /// </summary>
    public float SpeedAccelerationOnGround = 1000000f;
    /// <summary>
    /// Camera pivot yaw rate in degrees per second for Q and E; for touch drags it is also
    /// multiplied by the finger's pixel delta.
    /// </summary>
    public float rotateSpeed = 15f;
    /// <summary>
    /// Target force each input blends toward; with 1000000 at 60 fps, a press from rest gives about
    /// 1000000 / 60 = 16667 units of force in the first frame.
    /// </summary>
    public float defaultGroundedSpeed = 1000000f;

	public void Awake()
	{
        SpeedAccelerationOnGround = defaultGroundedSpeed;

        // The RequireComponent attribute on the class ensures this component is present.
        _controller = GetComponent<MainCharacterController>();
        // Looked up by name; if no object called CamRotatePoint exists, camObj is null and the
        // first Update throws on its transform.
        camObj = GameObject.Find("CamRotatePoint");
        canJump = canMove = true;
        jumpAction = false;
		forwTurn = horTurn = 0;
	}

	void Start()
	{
		// The ID is stored in PlayerPrefs and read straight back, so the banner uses this literal
		// string.
		PlayerPrefs.SetString("BannerId", "YOUR_BANNER_AD_UNIT_ID");

        // Creates a standard-size banner anchored to the top of the screen and requests an ad; the
        // BannerView is held only in this local.
        BannerView bannerView = new BannerView(PlayerPrefs.GetString("BannerId"), AdSize.Banner, AdPosition.Top);
        AdRequest adRequest = new AdRequest.Builder().Build();
        bannerView.LoadAd(adRequest);
	}

    
	public void Update()
	{
        // The pivot is snapped onto the ball before input runs, so this frame's forces and
        // rotations use its current position and yaw.
        camObj.transform.position = gameObject.transform.position;

        // CamRotate runs after InputHandle, so a yaw change made this frame affects the force
        // direction in Keyboard and in the next frame's InputHandle.
        InputHandle();
        GoldLabel();
        CamRotate();
        Keyboard();
    }

    public Vector2 velComp;
    Vector3 forwRot, horRot;
    void InputHandle()
    {
        //Slider
        if(GameObject.Find("Slider") != null)
        {
            // Either the slider's moveButton or the D key triggers the rightward push, and the
            // slider's sX scales the target in both cases, so a partial slider tilt gives a
            // smaller push.
            if (canMove &&(GameObject.Find("Slider").GetComponent<ButtonController>().moveButton || Input.GetKey(KeyCode.D)))
            {
                // Lerp(v, target, deltaTime) is v + (target - v) * deltaTime: with velocity 0, sX
                // 0.5 and deltaTime 0.02 the force is 0.5 * 1000000 * 0.02 = 10000.
                gameObject.GetComponent<Rigidbody>().AddForce(camObj.transform.right *
                    Mathf.Lerp(_controller.Velocity.x, GameObject.Find("Slider").GetComponent<ButtonController>().sX * (defaultGroundedSpeed), Time.deltaTime));
            }
            else if (canMove && Input.GetKey(KeyCode.A))
            {
                gameObject.GetComponent<Rigidbody>().AddForce(camObj.transform.right *
                    Mathf.Lerp(_controller.Velocity.x, (-defaultGroundedSpeed), Time.deltaTime));
            }
            else
            {
                // With no side input the target is 0, so the force is Velocity.x * (1 -
                // deltaTime), e.g. 5 * 0.98 = 4.9 at deltaTime 0.02.
                gameObject.GetComponent<Rigidbody>().AddForce(camObj.transform.right *
                    Mathf.Lerp(_controller.Velocity.x, 0, Time.deltaTime));
                // Below a speed of 1, spin is zeroed so a nearly stopped ball does not keep
                // turning in place.
                if (gameObject.GetComponent<Rigidbody>().velocity.magnitude < 1)
                    gameObject.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
            }

            // The forward axis uses the slider's sY the same way sX is used for the side axis;
            // this block has no backward key.
            if (canMove && (GameObject.Find("Slider").GetComponent<ButtonController>().moveButton || Input.GetKey(KeyCode.W)))
            {
                gameObject.GetComponent<Rigidbody>().AddForce(camObj.transform.forward *
                    Mathf.Lerp(_controller.Velocity.z, GameObject.Find("Slider").GetComponent<ButtonController>().sY * (defaultGroundedSpeed), Time.deltaTime));
            }
            else
            {
                gameObject.GetComponent<Rigidbody>().AddForce(camObj.transform.forward *
                    Mathf.Lerp(_controller.Velocity.z, 0, Time.deltaTime));
                if (gameObject.GetComponent<Rigidbody>().velocity.magnitude < 1)
                    gameObject.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;

            }
        }

        //Buttons
        if (GameObject.Find("JoyOn") != null)
        {
            // Arrow-button layout, active when an object called JoyOn exists: the Up object's
            // ArrowController supplies click, the ver and hor flags, and the verM and horM
            // multipliers, and both axes can push in the same frame.
            if (canMove && GameObject.Find("Up").GetComponent<ArrowController>().click
                && GameObject.Find("Up").GetComponent<ArrowController>().ver)
            {
                gameObject.GetComponent<Rigidbody>().AddForce(camObj.transform.forward *
                    Mathf.Lerp(_controller.Velocity.z, GameObject.Find("Up").GetComponent<ArrowController>().verM * (defaultGroundedSpeed), Time.deltaTime));
            }
            if (canMove && GameObject.Find("Up").GetComponent<ArrowController>().click
                && GameObject.Find("Up").GetComponent<ArrowController>().hor)
            {
                gameObject.GetComponent<Rigidbody>().AddForce(camObj.transform.right *
                    Mathf.Lerp(_controller.Velocity.x, GameObject.Find("Up").GetComponent<ArrowController>().horM * (defaultGroundedSpeed), Time.deltaTime));
            }
        }
    }

    /// <summary>
    /// Besides rotating the camera pivot, this method also handles jumping and the in-air tilt, so
    /// its place in Update's order covers those too.
    /// </summary>
    void CamRotate()
    {
        if (Input.GetKey(KeyCode.E))
        {
            camObj.transform.Rotate(0, rotateSpeed * Time.deltaTime, 0);
        }
        if (Input.GetKey(KeyCode.Q))
        {
            camObj.transform.Rotate(0, -rotateSpeed * Time.deltaTime, 0);
        }
        
        // With a slider present, touch 0 turns the camera unless the slider reports fClick1, in
        // which case touch 1 is read instead.
        if(GameObject.Find("Canvas").GetComponent<LevelUIIcon>().freeRot && GameObject.Find("Slider") != null)
        {
            if (GameObject.Find("Canvas").GetComponent<LevelUIIcon>().freeRot &&
            GameObject.Find("Slider").GetComponent<ButtonController>().fClick1 == false && Input.touchCount > 0)
            {
                // Only drags on the left half of the screen rotate; yaw is pixel delta times
                // rotateSpeed times deltaTime, e.g. 10 * 15 * 0.02 = 3 degrees.
                if (Input.GetTouch(0).position.x <= Screen.width / 2)
                {
                    if (Input.GetTouch(0).phase == TouchPhase.Moved)
                    {
                        camObj.transform.Rotate(0, Input.GetTouch(0).deltaPosition.x * rotateSpeed * Time.deltaTime, 0);
                    }
                }
            }
            // GetTouch(1) is read only when touchCount is above 1, which keeps the index in range.
            if (GameObject.Find("Slider").GetComponent<ButtonController>().fClick1 && Input.touchCount > 1)
            {
                if (Input.GetTouch(1).position.x <= Screen.width / 2)
                {
                    if (Input.GetTouch(1).phase == TouchPhase.Moved)
                    {
                        camObj.transform.Rotate(0, Input.GetTouch(1).deltaPosition.x * rotateSpeed * Time.deltaTime, 0);
                    }
                }
            }
        }
        else if(gameObject.GetComponent<Rigidbody>().velocity.magnitude < 1)
            gameObject.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;

        // Without a slider both the first and the second touch may rotate the pivot, so two
        // left-half drags in one frame add their yaw.
        if (GameObject.Find("Canvas").GetComponent<LevelUIIcon>().freeRot && GameObject.Find("Slider") == null)
        {
            if (Input.touchCount > 0)
            {
                if (Input.GetTouch(0).position.x <= Screen.width / 2)
                {
                    if (Input.GetTouch(0).phase == TouchPhase.Moved)
                    {
                        camObj.transform.Rotate(0, Input.GetTouch(0).deltaPosition.x * rotateSpeed * Time.deltaTime, 0);
                    }
                }
            }
            if (Input.touchCount > 1)
            {
                if (Input.GetTouch(1).position.x <= Screen.width / 2)
                {
                    if (Input.GetTouch(1).phase == TouchPhase.Moved)
                    {
                        camObj.transform.Rotate(0, Input.GetTouch(1).deltaPosition.x * rotateSpeed * Time.deltaTime, 0);
                    }
                }
            }
        }
        else if (gameObject.GetComponent<Rigidbody>().velocity.magnitude < 1)
            gameObject.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;

        // Space or jumpAction fires the jump: it applies the controller's jumpSpeed as a single
        // upward force and clears canJump, so no further jump happens until something sets canJump
        // true again.
        if (canJump)
        {
            if (jumpAction || Input.GetKeyDown(KeyCode.Space))
            {
                canJump = false;
                // Jumping also re-enables movement, even after Finish has cleared canMove.
                canMove = true;
                jumpAction = false;
                gameObject.GetComponent<Rigidbody>().AddForce(Vector3.up * (_controller.jumpSpeed));
            }
        }

        if (!canJump)
        {
            // While canJump is false, the ball is rotated in world space about x and z by factor *
            // turnSpeed * deltaTime degrees each frame.
            gameObject.transform.Rotate(forwTurn * turnSpeed * Time.deltaTime, 0, horTurn * turnSpeed * Time.deltaTime, Space.World);
        }
    }

    /// <summary>
    /// Both labels are looked up by name each frame; concatenating with an empty string turns the
    /// int counts into text.
    /// </summary>
    void GoldLabel()
    {
        GameObject.Find("GoldText").GetComponent<UnityEngine.UI.Text>().text = "" + gAmount;
        GameObject.Find("DiamondText").GetComponent<UnityEngine.UI.Text>().text = "" + dAmount;
    }

    /// <summary>
    /// Runs every frame whatever on-screen layout exists, so with a Slider present its forces add
    /// to those from InputHandle for the same keys. Its targets are the full ±defaultGroundedSpeed
    /// with no slider scaling, and S gives a backward target.
    /// </summary>
    void Keyboard()
    {
        if (canMove && Input.GetKey(KeyCode.D))
        {
            gameObject.GetComponent<Rigidbody>().AddForce(camObj.transform.right *
            Mathf.Lerp(_controller.Velocity.x, defaultGroundedSpeed, Time.deltaTime));
        }
        else if (canMove && Input.GetKey(KeyCode.A))
        {
            gameObject.GetComponent<Rigidbody>().AddForce(camObj.transform.right *
            Mathf.Lerp(_controller.Velocity.x, (-defaultGroundedSpeed), Time.deltaTime));
        }
        else
        {
            // With neither key held, the blend toward 0 still applies a force every frame while
            // the x velocity is non-zero.
            gameObject.GetComponent<Rigidbody>().AddForce(camObj.transform.right *
            Mathf.Lerp(_controller.Velocity.x, 0, Time.deltaTime));
        }

        if (canMove && Input.GetKey(KeyCode.W))
        {
            gameObject.GetComponent<Rigidbody>().AddForce(camObj.transform.forward *
            Mathf.Lerp(_controller.Velocity.z, defaultGroundedSpeed, Time.deltaTime));
        }
        else if (canMove && Input.GetKey(KeyCode.S))
        {
            gameObject.GetComponent<Rigidbody>().AddForce(camObj.transform.forward *
            Mathf.Lerp(_controller.Velocity.z, (-defaultGroundedSpeed), Time.deltaTime));
        }
        else
        {
            gameObject.GetComponent<Rigidbody>().AddForce(camObj.transform.forward *
            Mathf.Lerp(_controller.Velocity.z, 0, Time.deltaTime));
        }
    }
}
