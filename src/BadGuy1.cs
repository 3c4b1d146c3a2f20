/*
 * Drives an enemy that wanders between random nearby points and, within 25 units of the player,
 * stands and shoots instead. Update chooses between the two each frame and grows fireRate only
 * while in range; Shoot spends it to take 10 from the static player health. Bullet collisions
 * subtract the static weaponDamage, and at zero Update runs the death steps once.
 */
using UnityEngine;



public class BadGuy1 : MonoBehaviour
{
    public GameObject Player;
    public AudioSource S1;
    public AudioSource S2;
    public AudioSource S3;
    public Animator BadGuyA;
    public bool dead;

    private bool fire;
    public float speed;
    private float waitTime;
    public float startWaitTime;
    private Vector3 moveSpot;
    public float minX;
    public float maxX;
    public float minZ;
    public float maxZ;

    private float health;
    /// <summary>
    /// Guards the death block so it runs in one frame only, even though health stays at or below
    /// zero afterwards.
    /// </summary>
    private int t;

    private float fireRate;

    void Start()
    {
        health = 100;
        waitTime = startWaitTime;
        moveSpot = transform.position + new Vector3(Random.Range(minX, maxX), 0, Random.Range(minZ, maxZ));
    }

    void Update()
    {
        // Copies the player's rotation every frame, so the enemy always turns the same way the
        // player faces.
        gameObject.transform.rotation = Player.transform.rotation;
        if (Vector3.Distance(transform.position, Player.transform.position) < 25 && !dead)
        {
            fire = true;
            Shoot();
            BadGuyA.SetBool("walk", false);
        }
        else
        {
            if (!dead)
            {
                transform.position = Vector3.MoveTowards(transform.position, moveSpot, speed * Time.deltaTime);

                if (Vector3.Distance(transform.position, moveSpot) < 0.2f)
                {
                    if (waitTime <= 0)
                    {
                        BadGuyA.SetBool("walk", true);
                        moveSpot = transform.position + new Vector3(Random.Range(minX, maxX), 0, Random.Range(minZ, maxZ));
                        waitTime = startWaitTime;
                    }
                    else
                    {
                        BadGuyA.SetBool("walk", false);
                        waitTime -= Time.deltaTime;
                    }
                }
            }
            // Leaving range stops fireRate from growing but keeps its value, so re-entering range
            // can shoot on the first frame if it already passed the threshold.
            fire = false;
        }

        if (fire)
        {
            fireRate += Time.deltaTime;
        }

        if (health <= 0 && t == 0)
        {
            BadGuyA.SetBool("walk", false);
            gameObject.GetComponent<BoxCollider>().center = new Vector3(0, -0.5f, 0);
            gameObject.GetComponent<BoxCollider>().size = new Vector3(0.35f, 0.1f, 0.1f);
            dead = true;
            S2.Play();
            BadGuyA.SetTrigger("die");
            t++;
        }
    }

    void Shoot()
    {
        // Integer Random.Range excludes the upper bound, so i is 1 or 2, redrawn every frame; e.g.
        // with fireRate at 1.5 a shot fires only on a frame that draws 1.
        int i = Random.Range(1, 3);
        if (fireRate > i)
        {
            BadGuyA.SetBool("walk", false);
            BadGuyA.SetBool("fire", true);
            HealthHandler.playerHealth -= 10;
            S1.Play();
            fireRate = 0;
        }
        else
        {
            BadGuyA.SetBool("fire", false);
        }
    }

    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "Bullet" && !dead)
        {
            if (!S3.isPlaying)
            {
                S3.Play();
            }
            health -= weaponhandler.weaponDamage;
        }
    }
}
