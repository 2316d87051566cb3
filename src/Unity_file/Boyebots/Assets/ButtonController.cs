/*
 * Links this switch to every object tagged "InteractiveObject" that shares its ID, and toggles
 * those objects when the switch is used. Start gathers the matching InteractiveObjectController
 * and ButtonController objects once. After that, type decides how the switch is triggered:
 * "button" reacts to the interact key while LilBoye is the camera's target, with a 1.1 s cooldown
 * and an optional automatic second flip; "node" reacts to the key while ZappyBoye is targeted;
 * "pressure" reacts when BigBoye enters and leaves the trigger. Each path ends in Flip, which
 * plays this switch's own effect and then toggles each linked object.
 */
using System.Collections.Generic;
using UnityEngine;

public class ButtonController : MonoBehaviour
{
    public int ID;
    /// <summary>
    /// active is the switch's toggled state, touchingPlayer is kept by the trigger callbacks, and
    /// canFlip is the cooldown gate for the "button" type.
    /// </summary>
    private bool active, touchingPlayer, canFlip;
    public bool autoClose;
    /// <summary>
    /// Compared against "button", "pressure" and "node"; any other value means key presses and
    /// triggers have no effect.
    /// </summary>
    public string type;
    public KeyCode interact;
    private Animator anim;
    private GameObject cam;
    public ParticleSystem electric; 

    /// <summary>
    /// Filled only in Start, so objects created later with the same ID are not linked.
    /// </summary>
    private List<GameObject> interactables = new List<GameObject>();
    // Start is called before the first frame update
    void Start()
    {
        // The bot checks read CameraController.player from this object, so the main camera must
        // carry that component.
        cam = Camera.main.gameObject;
        active = false;
        touchingPlayer = false;
        canFlip = true;
        GameObject[] interactiveObjects;
        //if the currently instantiated object contains a script InteractiveObjectController and the ID is the same, we add it to list
        interactiveObjects = GameObject.FindGameObjectsWithTag("InteractiveObject");
        // The two component checks are independent, so one object that passes both checks is added
        // to the list twice.
        foreach (GameObject i in interactiveObjects)
        {
            if (i.GetComponent<InteractiveObjectController>())
            {
                if (i.GetComponent<InteractiveObjectController>().buttonID == ID)
                {
                    interactables.Add(i);
                }
            }
            if (i.GetComponent<ButtonController>())
            {
                if (i.GetComponent<ButtonController>().ID == ID)
                {
                    interactables.Add(i);
                }

            }
        }
        // The Animator is taken from the first child; ButtonFlip uses it for the "button" and
        // "pressure" types.
        anim = transform.GetChild(0).GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // A "button" needs a fresh key press, a player inside the trigger, an expired cooldown and
        // LilBoye as the camera target.
        if (Input.GetKeyDown(interact) && touchingPlayer && canFlip && bot1Active() && type == "button")
        {
            // the "interactables" can include buttons
            Flip();
            active = !active;
            canFlip = false;
            // AllowFlip runs 1.1 s later to reopen the gate and, if autoClose is set, flips again
            // so the linked objects return to their earlier state.
            Invoke("AllowFlip", 1.1f);
        }
        // A "node" has no cooldown and does not change active, so every qualifying key press
        // toggles the linked objects.
        if (Input.GetKeyDown(interact) && touchingPlayer && bot3Active() && type == "node")
        {
            // the "interactables" can include buttons
            Flip();
        }
    }
    /// <summary>
    /// Public so that another switch's Flip can play this switch's animation or spark without
    /// toggling anything.
    /// </summary>
    public void ButtonFlip()
    {
        if (type == "button")
        {
            anim.SetTrigger("ButtonFlip");
        }
        if (type == "pressure")
        {
            anim.SetTrigger("ButtonFlip");
        }
        if (type == "node")
        {
            Instantiate(electric, transform.position, Quaternion.identity);
        }

    }
    /// <summary>
    /// Both branches of active run the same loop, so each call toggles every linked object exactly
    /// once; paired calls (enter and exit, or press and autoClose) bring the objects back to where
    /// they started.
    /// </summary>
    void Flip()
    {
        ButtonFlip();
        if (active)
        {
            foreach (GameObject i in interactables)
            {
                if (i.GetComponent<InteractiveObjectController>())
                {
                    i.GetComponent<InteractiveObjectController>().Activate();
                }
                if (i.GetComponent<ButtonController>())
                {
                    i.GetComponent<ButtonController>().ButtonFlip();
                }
            }
        }
        else
        {
            foreach (GameObject i in interactables)
            {
                if (i.GetComponent<InteractiveObjectController>())
                {
                    i.GetComponent<InteractiveObjectController>().Activate();
                }
                if (i.GetComponent<ButtonController>())
                {
                    i.GetComponent<ButtonController>().ButtonFlip();
                }
            }
        }

    }
    /// <summary>
    /// Any Player or LightningPlayer object marks the switch as touched, but a "pressure" plate
    /// reacts only to the object named BigBoye.
    /// </summary>
    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("Player") || col.gameObject.CompareTag("LightningPlayer"))
        {
            touchingPlayer = true;
            // For example, BigBoye stepping on the plate toggles a linked door open, and stepping
            // off (OnTriggerExit) toggles it closed again.
            if (col.gameObject.name.Equals("BigBoye") && type == "pressure")
            {
                active = true;
                Flip();
            }
        }
    }
    private void OnTriggerExit(Collider col)
    {
        if (col.gameObject.CompareTag("Player") || col.gameObject.CompareTag("LightningPlayer"))
        {
            touchingPlayer = false;
            if (col.gameObject.name.Equals("BigBoye") && type == "pressure")
            {
                active = false;
                Flip();
            }

        }
    }
    /// <summary>
    /// Compares the name of the bot the camera currently follows with "LilBoye".
    /// </summary>
    bool bot1Active()
    {
        // goal is to see if the cam is targeting #1 "LilBoye" bot to use buttons
        if (cam.GetComponent<CameraController>().player.name.Equals("LilBoye"))
        {
            return true; // this can be anyone as needed.
        }
        else
        {
            return false;
        }
    }
    bool bot3Active()
    {
        // goal is to see if the cam is targeting #3 "ZappyBoye" bot to use nodes
        if (cam.GetComponent<CameraController>().player.name.Equals("ZappyBoye"))
        {
            return true;
        }
        else
        {
            return false;
        }

    }
    /// <summary>
    /// Reached only through the Invoke in Update.
    /// </summary>
    void AllowFlip()
    {
        canFlip = true;
        if (autoClose)
        {
            Flip();
        }
    }
}
