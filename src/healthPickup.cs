using UnityEngine;

public class healthPickup : MonoBehaviour
{
    public GameObject Player;
    // Start is called before the first frame update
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
        // Only taken below 100. Adding 10 to 95 gives 105, and HealthHandler clamps that back to
        // 100.
        if (other.gameObject.tag == "Player" && HealthHandler.playerHealth < 100)
        {
            HealthHandler.playerHealth += 10;
            Destroy(gameObject, 0.1f);
        }
    }
}
