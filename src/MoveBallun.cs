using UnityEngine;

/// <summary>
/// Moves the balloon along x each frame until it passes 600.
/// </summary>
public class MoveBallun : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // 0.2 per frame, so the speed depends on frame rate.
        transform.position = new Vector3(transform.position.x + 0.2f, transform.position.y, transform.position.z);

        if (transform.position.x >= 600)
        {
            // Removes only this component, so the balloon stays in place at x >= 600.
            Destroy(this);
        }
    }
}
