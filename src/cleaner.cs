using UnityEngine;

public class cleaner : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
        // Instantiate appends "(Clone)" to names, so this matches only spawned effects, one per
        // frame.
        Destroy(GameObject.Find("BulletHitEffect(Clone)"),1f);
    }
}
