/*
 * Moves a passive creature between random points near where it stands, turned the way the player
 * faces, pausing startWaitTime seconds at each. Touching the player plays a sound; any bullet hit
 * kills it at once, playing the death sound and animation before the object is removed three
 * seconds later.
 */
using UnityEngine;

public class chicken : MonoBehaviour
{
    public GameObject Player;
    public Animator ChickenA;
    public AudioSource S1;
    public AudioSource S2;
    public float speed;
    private float waitTime;
    public float startWaitTime;
    private Vector3 moveSpot;
    public float minX;
    public float maxX;
    public float minZ;
    public float maxZ;
    public bool dead;
    void Start()
    {
        waitTime = startWaitTime;
        // The first target is offset from the start position by a random X in [minX, maxX] and Z
        // in [minZ, maxZ]; height stays the same.
        moveSpot = transform.position + new Vector3(Random.Range(minX, maxX), 0, Random.Range(minZ, maxZ));
    }

    // Update is called once per frame
    void Update()
    {
        gameObject.transform.rotation = Player.transform.rotation;

        if (!dead)
        {
            transform.position = Vector3.MoveTowards(transform.position, moveSpot, speed * Time.deltaTime);

            if (Vector3.Distance(transform.position, moveSpot) < 0.2f)
            {
                if (waitTime <= 0)
                {
                    // walk goes true only when a new spot is chosen and false while waiting.
                    ChickenA.SetBool("walk", true);
                    moveSpot = transform.position + new Vector3(Random.Range(minX, maxX), 0, Random.Range(minZ, maxZ));
                    waitTime = startWaitTime;
                }
                else
                {
                    ChickenA.SetBool("walk", false);
                    waitTime -= Time.deltaTime;
                }
            }
        }
    }

    void OnCollisionEnter(Collision other)
    {

       if (other.gameObject.tag == "Player" && !dead)
        {
            S1.Play();        
        }

        if (other.gameObject.tag == "Bullet" && !dead)
        {
            // Setting dead first stops movement and any further hit handling during the three
            // seconds before removal.
            dead = true;
            ChickenA.SetBool("walk", false);
            S2.Play();
            ChickenA.SetTrigger("die");
            Destroy(gameObject, 3); 
        }
    }
}
