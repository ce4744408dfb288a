using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Removes the girl object a fixed time after it appears.
/// </summary>
public class Destroy_Girl : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine("Destroy");
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator Destroy()
    {
        // The 16.3 second delay is counted from Start, not from any event.
        yield return new WaitForSeconds(16.3f);
        Destroy(this.gameObject);
    }
}
