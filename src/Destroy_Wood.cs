using UnityEngine;

/// <summary>
/// Removes falling wood once it drops below a height.
/// </summary>
public class Destroy_Wood : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Objects that never fall below -15 are never removed.
        if (transform.position.y <= -15f)
        {
            Destroy(gameObject);
        }
    }
}
