/*
 * Shows the block only while the shared Temperature is below 40; at 40 or more it is deactivated
 * every frame.
 */
using UnityEngine;

public class disappear : MonoBehaviour
{
    //子供のギミックも無効にしたい場合使います
    [SerializeField]  private GameObject block;

    private void Update()
    {
        if(TemperatureManager.Temperature>=40)
        {
            block.SetActive(false);
        }else{
            block.SetActive(true);
        }
    }
}
