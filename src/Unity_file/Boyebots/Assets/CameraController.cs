/*
 * Chooses which bot the player controls and follows it: keys one, two and three set player, which
 * ButtonController and PlayerController read to decide which bot responds.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public GameObject bot1, bot2, bot3, player;
    public KeyCode one, two, three;
    void Start()
    {
        player = bot1;

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(one))
        {
            player = bot1;
        }
        if (Input.GetKeyDown(two))
        {
            player = bot2;
        }
        if (Input.GetKeyDown(three))
        {
            player = bot3;
        }

        // Each frame the camera moves 4% of the remaining distance toward a point 25 units in
        // front of the target on z, which gives a smooth, lagging follow.
        transform.position = Vector3.Lerp(transform.position, new Vector3(player.transform.position.x, player.transform.position.y, player.transform.position.z - 25), 0.04f);

    }
}
