/*
 * When a Player-tagged object enters the trigger, clears the static item count and bucket flag so
 * items do not carry over, then loads the configured scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Teleporter : MonoBehaviour
{
    /// <summary>
    /// 次の遷移先のシーン名
    /// </summary>
    [SerializeField]
    private string nextScene;

    //衝突判定
    private void OnTriggerEnter(Collider other)
    {
        //プレイヤーだったら
        if (other.gameObject.tag == "Player")
        {
            GetItem.itemCount = 0;
            GetItem.getBucket = false;
            SceneManager.LoadScene(nextScene);
        }
    }
}
