using UnityEngine;

public class BulletHoles : MonoBehaviour
{
    public GameObject bulletHole;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "Static")
        {
        
            // The hole appears at the first contact point. Parenting it keeps it on this object
            // when the object moves.
            GameObject go = Instantiate(bulletHole, other.GetContact(0).point, Quaternion.identity);
            go.transform.parent = gameObject.transform;
        }
    }
}
