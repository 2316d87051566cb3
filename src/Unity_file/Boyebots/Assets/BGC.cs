using UnityEngine;

public class BGC : MonoBehaviour
{
    public Camera cam;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Follows the camera in x and y but keeps a fixed depth of 5.
        transform.position = new Vector3(cam.transform.position.x, cam.transform.position.y, 5);
    }
}
