/*
 * Text_Stage1 and Text_Stage2 set changeComment when they advance stageCount; on a StartStage 1
 * frame this script then opens the matching message once and clears the flag. For stageCount 0 and
 * 1 it also deactivates the object named ゲート.
 */
using UnityEngine;
using UnityEngine.SceneManagement; // "Scene"にアクセスしたいから必要

/// <summary>
/// Shows the start-stage message for the current stageCount when changeComment is set.
/// </summary>
public class Text_Start : MonoBehaviour
{
    /// <summary>
    /// Starts true so that the first visit shows the stageCount 0 message.
    /// </summary>
    public static bool changeComment = true;

    GameObject hinge;
    GameObject gate;
    Vector3 rot1;
    Vector3 rot2;

    // Update is called once per frame
    void Update()
    {
        // StartStageの時だけ来るようにする
        if (changeComment == true)
        {
            // StartStageの３場面目まで行ったらStageの方に出現したメッセージで大丈夫そうだけど、すぐ下のifを書いた。
            if (SceneManager.GetActiveScene().name == "StartStage 1")
            {
                {
                    // Any other stageCount leaves changeComment true, so the switch is tried again
                    // on every frame.
                    switch (MessageWindowManager.stageCount)
                    {
                        default:
                            break;
                        case 0:
                            MessageWindowManager.Open("Wで前進 Spaceでメッセージを消す\n扉には鍵がかかってるみたい\nまずは左に見える水の玉に行ってみようか");
                            gate = GameObject.Find("ゲート");
                            // GameObject.Find returns only active objects, so the gate must be
                            // active in the loaded scene for this lookup to succeed.
                            gate.SetActive(false);
                            changeComment = false;
                            break;
                        case 1:
                            MessageWindowManager.Open("カギをとったら外に出れた もう1本あったら扉が開くかもしれない");
                            gate = GameObject.Find("ゲート");
                            gate.SetActive(false);
                            changeComment = false;
                            break;
                        case 2:
                            MessageWindowManager.Open("とびらが開いた！　先に進んでみよう");
                            changeComment = false;
                            break;
                    }
                }
            }
        }
    }
}
