using UnityEngine;

public class TauntZone : MonoBehaviour
{
    public AudioSource TauntClip;
    private bool played; 
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// played limits the taunt to the player's first entry in this scene.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player" && !played)
        {
            TauntClip.Play();
            played = true;
        }

    }
}
