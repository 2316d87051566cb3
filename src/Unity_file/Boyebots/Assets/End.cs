using UnityEngine;
using UnityEngine.SceneManagement;
public class End : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void OnTriggerEnter(Collider col)
    {
        // Only Player-tagged objects finish the level; LightningPlayer-tagged ones do not.
        if (col.CompareTag("Player"))
        {
            SceneManager.LoadScene("Win");
        }
    }
}
