using UnityEngine;
using UnityEngine.Video;

public class CutsceneEnd : MonoBehaviour
{
    public GameObject Menu;
    public AudioSource EndMusic;
    public VideoPlayer vid;
    // Start is called before the first frame update
    void Start()
    {
        // loopPointReached fires when the video reaches its end, so the menu and music wait for
        // the cutscene to finish.
        vid.loopPointReached += CheckOver;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void CheckOver(VideoPlayer vp)
    {
        Menu.SetActive(true);
        EndMusic.Play();
        // Frees and shows the cursor so the menu buttons can be clicked.
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
    }
}
