using UnityEngine;
using UnityEngine.SceneManagement;
public class cutscene1 : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            // Any collider tagged Player entering the trigger loads the scene named "cutscene";
            // that scene must be in the build.
            SceneManager.LoadScene("cutscene");
        }
    }
}
