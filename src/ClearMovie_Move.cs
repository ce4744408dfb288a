using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Switches to the clear movie once the girl walks far enough forward along z.
/// </summary>
public class ClearMovie_Move : MonoBehaviour
{
    public GameObject Girl;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // This is checked every frame, so LoadScene may run again until the scene actually
        // changes.
        if(Girl.transform.position.z >= -40)
        {
            SceneManager.LoadScene("ClearMovie");
        }
    }
}
