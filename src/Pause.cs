using UnityEngine;

public class Pause : MonoBehaviour
{
    public GameObject Weapons;
    public GameObject pauseMenu;
    private float t;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The menu's state sets the time scale every frame, so anything that opens the menu also
        // pauses the game. While the player is dead, HealthHandler's freeze is left in force.
        if (pauseMenu.activeInHierarchy) //Pause menu
        {
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
            Time.timeScale = 0;
            t += Time.deltaTime;
        }
        else if (HealthHandler.playerHealth > 0)
        {
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
            Time.timeScale = 1;
        }

        if (Input.GetKeyDown(KeyCode.Escape) && !pauseMenu.activeInHierarchy) //Pause menu
        {
            Weapons.SetActive(false);
            pauseMenu.SetActive(true);
        }
        // Both Escape checks run in the same frame. On the frame the menu opens, t is still 0, so
        // the same press cannot close it again.
        if (Input.GetKeyDown(KeyCode.Escape) && pauseMenu.activeInHierarchy && t > 0.1*Time.deltaTime) //Pause menu
        {
            Weapons.SetActive(true);
            pauseMenu.SetActive(false);
            t = 0;
        }
    }
}
