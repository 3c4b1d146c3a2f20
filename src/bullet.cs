/*
 * Spawns a hit effect wherever the bullet collides, adds a bullet hole at the first contact point
 * on objects tagged Static, and destroys the bullet 0.1 s later.
 */
using UnityEngine;

public class bullet : MonoBehaviour
{
    public ParticleSystem HitEffect;
    public GameObject BulletHole;

    void OnCollisionEnter(Collision other)
    {
        Instantiate(HitEffect, gameObject.transform.position, Quaternion.identity);
        if (other.gameObject.tag == "Static")
        {

            Instantiate(BulletHole, other.GetContact(0).point, Quaternion.identity);
        }

        Destroy(gameObject, 0.1f);
    }
}
