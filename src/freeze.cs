/*
 * Activates the block only while the shared Temperature is below 0, which the clamp limits to -1
 * up to 0.
 */
using UnityEngine;

public class freeze : MonoBehaviour
{
    [SerializeField]  private GameObject block;

    private void Update()
    {
        if(TemperatureManager.Temperature>=0)
        {
            block.SetActive(false);
        }else{
            block.SetActive(true);
        }
    }
}
