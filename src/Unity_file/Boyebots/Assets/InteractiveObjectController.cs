/*
 * Drives one level object whose behaviour is set by type: a "door" rises and falls, "lightning"
 * hides and shows itself, and a "platform" moves back and forth. Activate flips active; it is
 * called by ButtonController for objects whose buttonID matches that switch's ID. Each frame,
 * Update moves or toggles the object according to active. The home position is the one recorded in
 * Start, and the collision callbacks track whether BigBoye is on a vertical platform.
 */
using UnityEngine;

public class InteractiveObjectController : MonoBehaviour
{
    public string type;
    public int buttonID;
    /// <summary>
    /// direction true means moving toward the far end (+x or +y); false means returning toward
    /// home.
    /// </summary>
    private bool active, direction, touchingBigBoye;
    public int moveSpeed;
    public int distance;
    public bool initActive, platformVertical;
    /// <summary>
    /// Home coordinates recorded in Start; door and platform limits are measured from them.
    /// </summary>
    float initY, initX;
    // Start is called before the first frame update
    void Start()
    {
        initY = transform.position.y;
        initX = transform.position.x;
        direction = true;
        touchingBigBoye = false;
        // With initActive, a door starts already raised by distance, so Update's rise check finds
        // nothing left to do.
        if (initActive)
        {
            active = true;
            if (type == "door")
            {
                // The two-argument Vector3 sets z to 0; the movement code below does the same.
                transform.position = new Vector3(transform.position.x, transform.position.y + distance);
            }
        }
        else { active = false; }

    }

    // Update is called once per frame
    void Update()
    {
        if (active)
        {
            // the active objects should do objects stuff in this block
            if (type == "door")
            {
                // The door rises at moveSpeed units per second until it passes initY + distance,
                // so it can overshoot by one frame's step; with moveSpeed 2 and distance 3 it
                // opens in about 1.5 s.
                if (transform.position.y < (initY + distance))
                {
                    transform.position = new Vector3(transform.position.x, transform.position.y + moveSpeed * Time.deltaTime);
                }
            }
            if (type == "lightning")
            {
                // While active, the lightning's child sprite and collider are turned off so it can
                // be passed; the inactive branch turns them back on.
                gameObject.GetComponentInChildren<SpriteRenderer>().enabled = false;
                gameObject.GetComponent<BoxCollider>().enabled = false;
            }
            if (type == "platform")
            {
                if (!platformVertical)
                {
                    // Horizontal ping-pong: the platform moves right until x passes initX +
                    // distance, then left until x drops below initX. The 0.5 margin lets the step
                    // that crosses an end still run; with initX 0 and distance 4, it turns at just
                    // over 4 and just under 0.
                    if (transform.position.x < (initX + distance + 0.5f) && direction)
                    {
                        transform.position = new Vector3(transform.position.x + moveSpeed * Time.deltaTime, transform.position.y);
                        if (transform.position.x > (initX + distance))
                        {
                            direction = !direction;
                        }
                    }
                    if (transform.position.x > (initX - 0.5f) && !direction)
                    {
                        transform.position = new Vector3(transform.position.x - moveSpeed * Time.deltaTime, transform.position.y);
                        if (transform.position.x < initX)
                        {
                            direction = !direction;
                        }
                    }
                }
                else
                {
                    // The vertical case applies the same ping-pong on y.
                    if (transform.position.y < (initY + distance + 0.5f) && direction)
                    {
                        transform.position = new Vector3(transform.position.x, transform.position.y + moveSpeed * Time.deltaTime);
                        if (transform.position.y > (initY + distance))
                        {
                            direction = !direction;
                        }
                    }
                    // While BigBoye is touching, the platform descends only down to initY - 0.5
                    // and does not reverse, so it rests there. Once he leaves, the || lets it keep
                    // descending until it is below initY, and then it turns upward.
                    if ((transform.position.y > (initY - 0.5f) || !touchingBigBoye) && !direction)
                    {
                        transform.position = new Vector3(transform.position.x, transform.position.y - moveSpeed * Time.deltaTime);
                        if (transform.position.y < initY && !touchingBigBoye)
                        {
                            direction = !direction;
                        }
                    }

                }

            }
        }
        else
        {
            // the inactive objects should do things in this block
            if (type == "door")
            {
                // An inactive door sinks back toward initY, again possibly overshooting by one
                // step.
                if (transform.position.y > initY)
                {
                    transform.position = new Vector3(transform.position.x, transform.position.y - moveSpeed * Time.deltaTime);
                }
            }
            if (type == "lightning")
            {
                gameObject.GetComponentInChildren<SpriteRenderer>().enabled = true;
                gameObject.GetComponent<BoxCollider>().enabled = true;
            }

        }
    }
    /// <summary>
    /// BigBoye is identified by object name, not by tag.
    /// </summary>
    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.name.Equals("BigBoye"))
        {
            touchingBigBoye = true;
        }
    }
    void OnCollisionExit(Collision col)
    {
        if (col.gameObject.name.Equals("BigBoye"))
        {
            touchingBigBoye = false;
        }
    }
    /// <summary>
    /// Pure toggle: two calls cancel out, which ButtonController relies on for pressure plates and
    /// autoClose.
    /// </summary>
    public void Activate()
    {
        active = !active;

    }
}
