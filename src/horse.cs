/*
 * Keeps an object turned the way the player faces and plays one sound on player contact and
 * another on bullet hits, never restarting a sound still playing.
 */
using UnityEngine;

public class horse : MonoBehaviour
{
    public GameObject Player;

    public AudioSource S1;
    public AudioSource S2;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        gameObject.transform.rotation = Player.transform.rotation;
    }

    void OnCollisionEnter(Collision other)
    {

        if (other.gameObject.tag == "Player" && !S1.isPlaying)
        {
            S1.Play();
        }

        if (other.gameObject.tag == "Bullet" && !S2.isPlaying)
        {
            S2.Play();
        }
    }
}
