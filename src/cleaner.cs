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
        // frame. The one found is renamed, so the next frame finds the next effect.
        GameObject effect = GameObject.Find("BulletHitEffect(Clone)");
        if (effect != null)
        {
            effect.name = "BulletHitEffect";
            Destroy(effect, 1f);
        }
    }
}
