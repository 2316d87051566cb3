/*
 * Moves one bot through its CharacterController using a velocity it keeps itself. Vertical speed
 * comes from gravity and ground raycasts. Horizontal speed comes from arrow-style input only while
 * the camera targets this bot, and from friction otherwise. Side raycasts stop acceleration into
 * walls, only LilBoye can jump, and entering a "Platform" trigger parents the bot to that platform
 * so it rides along.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// gravity and hForce are added per frame, speed caps the horizontal velocity, terminalVelocity
    /// is the lower limit for falling, objectHeight sets the ground ray length, and friction is a
    /// Lerp fraction from 0 to 1.
    /// </summary>
    public float speed, jHeight, gravity, terminalVelocity, hForce, objectHeight, friction;
    private Vector3 spawnLocation;
    public KeyCode up, left, right;
    public GameObject cam;
    private Animator anim;
    private GameObject sprite;
    private float xVel, yVel;
    private GameObject platform;
    private Vector3 moveDirection;
    void Start()
    {
        anim = transform.GetChild(0).GetComponent<Animator>();
        sprite = transform.GetChild(0).gameObject;
        anim.SetBool("Crouching", false);
    }

    // Update is called once per frame
    void Update()
    {
        // Fetched every frame; the object must have a CharacterController.
        CharacterController controller = GetComponent<CharacterController>();

        // On the floor yVel resets to 0. In the air it drops by gravity each frame while still
        // above terminalVelocity; with gravity 0.5 and terminalVelocity -10, it reaches -10 after
        // 20 frames and stays there.
        if (TouchingGround())
        {
            yVel = 0;
        }
        else
        {
            if(yVel > terminalVelocity)
            {
                yVel -= gravity;
            }
        }
        // Only the bot that the camera currently follows reads input.
        if (cam.GetComponent<CameraController>().player == this.gameObject)
        {
            if (Input.GetKey(left))
            {
                // While under the speed cap and not blocked on the left, xVel gains hForce per
                // frame, the sprite turns 180° about y, and the bot's state parameter is set to 2.
                if (xVel > (speed * -1) && !TouchingLeft())
                {
                    xVel -= hForce;
                    sprite.transform.eulerAngles = new Vector3(0, 180, 0);
                    if (name.Equals("BigBoye"))
                    {
                        anim.SetInteger("BigBoyeState", 2);
                    }
                    if (name.Equals("ZappyBoye"))
                    {
                        anim.SetInteger("ZappyBoyeState", 2);
                    }
                    if (name.Equals("LilBoye"))
                    {
                        anim.SetInteger("LilState", 2);
                    }
                }
            }
            if (Input.GetKey(right))
            {
                if (xVel < speed && !TouchingRight())
                {
                    xVel += hForce;
                    sprite.transform.eulerAngles = new Vector3(0, 0, 0);
                    if (name.Equals("BigBoye"))
                    {
                        anim.SetInteger("BigBoyeState", 2);
                    }
                    if (name.Equals("ZappyBoye"))
                    {
                        anim.SetInteger("ZappyBoyeState", 2);
                    }
                    if (name.Equals("LilBoye"))
                    {
                        anim.SetInteger("LilState", 2);
                    }
                }
            }
            // With no horizontal key held, xVel moves a fixed fraction toward 0 (friction 0.1
            // takes 5 to 4.5) and the state parameter goes to 1.
            if (!Input.GetKey(left) && !Input.GetKey(right))
            {
                xVel = Mathf.Lerp(xVel, 0, friction);
                if (name.Equals("BigBoye"))
                {
                    anim.SetInteger("BigBoyeState", 1);
                }
                if (name.Equals("ZappyBoye"))
                {
                    anim.SetInteger("ZappyBoyeState", 1);
                }
                if (name.Equals("LilBoye"))
                {
                    anim.SetInteger("LilState", 1);
                }

            }
            // Jumping applies only to LilBoye and needs either the controller's grounded flag or
            // the floor raycast.
            if (Input.GetKey(up) && name.Equals("LilBoye"))
            {
                if (controller.isGrounded || TouchingGround())
                {
                    yVel = jHeight;
                }
            }
        }
        else
        {
            // Bots that are not selected also slow down, so they stop after control switches away
            // from them.
            xVel = Mathf.Lerp(xVel, 0, friction);
        }



        // Lerp never reaches exactly 0, so small values are snapped to 0 to end drift.
        if (Mathf.Abs(xVel) < 0.1f)
        {
            xVel = 0;
        }
        moveDirection = new Vector3(xVel, yVel, 0);
        // Converts the velocity into this transform's space, which includes a parent platform's
        // rotation while the bot is parented to it.
        moveDirection = transform.TransformDirection(moveDirection);
        // Multiplying by deltaTime makes the velocities units per second, while gravity and hForce
        // are still applied per frame.
        controller.Move(moveDirection * Time.deltaTime);

    }
    /// <summary>
    /// Casts two downward rays 0.5 to each side, reaching just past half of objectHeight. If the
    /// left ray hits anything, the right ray is skipped, so the left hit alone decides; the result
    /// is true only when the hit object is tagged "Floor".
    /// </summary>
    bool TouchingGround()
    {
        RaycastHit hit;
        if (Physics.Raycast(new Vector3(transform.position.x - 0.5f, transform.position.y, transform.position.z), Vector3.down, out hit, objectHeight / 2 + 0.025f) || Physics.Raycast(new Vector3(transform.position.x + 0.5f, transform.position.y, transform.position.z), Vector3.down, out hit, objectHeight / 2 + 0.025f))
        {
            if(hit.collider.gameObject.tag == "Floor")
            {
                return true; 
            }
        }
        return false;
    }
    /// <summary>
    /// Parenting makes the bot move with the platform's transform.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("Platform"))
        {
            platform = col.transform.gameObject;
            transform.SetParent(platform.transform);
        }
    }
    /// <summary>
    /// Leaving any "Platform" trigger clears the parent, whichever platform is currently the
    /// parent.
    /// </summary>
    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.CompareTag("Platform"))
        {
            transform.SetParent(null);
        }
    }
    /// <summary>
    /// Any collider within 0.55 of the centre counts, whatever its tag; TouchingRight works the
    /// same way to the right.
    /// </summary>
    bool TouchingLeft()
    {
        if (Physics.Raycast(transform.position, Vector3.left, 0.55f))
        {
            return true;
        }
        return false;
    }
    bool TouchingRight()
    {
        if (Physics.Raycast(transform.position, Vector3.right, 0.55f))
        {
            return true;
        }
        return false;
    }
}
