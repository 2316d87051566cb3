using UnityEngine;
using UnityEngine.SceneManagement;

public class UIManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void StartLevel(string levelName)
    {
        // levelName must name a scene included in the build.
        SceneManager.LoadScene(levelName);
    }
    public void ExitGame()
    {
        // Has no effect inside the Unity editor.
        Application.Quit();
    }
}
