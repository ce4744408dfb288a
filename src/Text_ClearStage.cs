using UnityEngine;
using UnityEngine.SceneManagement; // "Scene"にアクセスしたいから必要

/// <summary>
/// Shows the balloon message once on entering the clear stage.
/// </summary>
public class Text_ClearStage : MonoBehaviour
{
    /// <summary>
    /// Per instance, so a fresh instance in a reloaded scene shows the message again.
    /// </summary>
    private bool playOneShot = true;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (SceneManager.GetActiveScene().name == "ClearStage" && playOneShot == true)// GetActiveScene.name　←　今いるシーンをとってくる。
        {
            playOneShot = false;
            // Needs a live MessageWindowManager instance.
            MessageWindowManager.Open("気球がある\nあれに乗って飛んでいこう");
        }
    }
}
