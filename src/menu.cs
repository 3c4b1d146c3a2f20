using UnityEngine;
using UnityEngine.SceneManagement;

public class menu : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Meant for UI button events. The scene names must match scenes in the build.
    /// </summary>
    public void Play()
    {
        SceneManager.LoadScene("lvl1");
    }
    public void Level2()
    {
        SceneManager.LoadScene("lvl2");
    }

    public void Quit()
    {
        Application.Quit();
    }

    public void mMenu()
    {
        SceneManager.LoadScene("MainMenu");
    }

    public void Restart()
    {
        // Reloading the active scene runs every Start again, so health and ammo reset.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
