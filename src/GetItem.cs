using UnityEngine;

/// <summary>
/// Static item state shared across scenes.
/// </summary>
public class GetItem : MonoBehaviour
{
    /// <summary>
    /// The stage 2 hints treat 3 here as the full ice count.
    /// </summary>
    public static int itemCount = 0;
    public static bool getBucket = false;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
