/*
 * Drives Stage1's messages. On the first Stage1 frame with stageCount 0, it raises stageCount to
 * 1, asks Text_Start for its next message and opens the intro. GimmickMessage, called from
 * elsewhere, opens a hint when the girl is within a radius of a puzzle object. The static Message
 * flag lets only one hint show until she is outside every radius.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Text_Stage1 : MonoBehaviour
{
    /// <summary>
    /// Static, so its state survives scene loads and is shared by every caller of GimmickMessage.
    /// </summary>
    public  static bool Message = true;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // The increment makes this test fail on later frames, so the intro opens only once; it
        // also makes LoadScenemanager pick Stage2 next and Text_Start show its stageCount 1
        // message.
        if (SceneManager.GetActiveScene().name == "Stage1" && MessageWindowManager.stageCount == 0)
        {
            Text_Start.changeComment = true;
            MessageWindowManager.stageCount++;
            MessageWindowManager.Open("↑　温度を上げる ↓　温度を下げる\n水の玉の中に吸い込まれてしまったみたいだ\n出る方法を探さなきゃ...");
        }
    }

    /// <summary>
    /// Every Find looks the object up by name each call; a missing or renamed object makes that
    /// check fail with an exception, and a hidden ice model or glass counts as not shown.
    /// </summary>
    public static void GimmickMessage()
    {
        // Each hit clears Message, so the later checks in the same call fail and the first match
        // wins. For example, standing 11 units from 氷_0 with Model2 active and Message true opens
        // the ice hint.
        if (Vector3.Distance(GameObject.Find("氷_0").transform.position, GameObject.Find("女の子").transform.position) <= 12 && Message == true && GameObject.Find("Model2")?.activeSelf == true) // 12 はなんとなくしっくり来たから。
        {
            MessageWindowManager.Open("氷だ\nつるつるしていてよく滑りそう");
            Message = false;
        }

        //↑、座標で取ってきた
        if (Vector3.Distance(GameObject.Find("氷_1").transform.position, GameObject.Find("女の子").transform.position) <= 12 && Message == true && GameObject.Find("Model3")?.activeSelf == true) // 12 はなんとなくしっくり来たから。
        {
            MessageWindowManager.Open("氷だ\nつるつるしていてよく滑りそう");
            Message = false;
        }

        if (Vector3.Distance(GameObject.FindGameObjectWithTag("Goal").transform.position, GameObject.Find("女の子").transform.position) <= 10 && Message == true) // 10 はなんとなくしっくり来たから。
        {
            MessageWindowManager.Open("カギの形に水が溜まってる\nこれを冷やしたら...");
            Message = false;
        }

        if (Vector3.Distance(GameObject.Find("Grass").transform.position, GameObject.Find("女の子").transform.position) <= 14 && Message == true && GameObject.Find("ガラス")?.activeSelf == true) // 14 はなんとなくしっくり来たから。
        {
            MessageWindowManager.Open("これはガラスだ\nガラスって高い温度差で割れやすいって\n聞いたことある気がする");
            Message = false;
        }

        if (Vector3.Distance(GameObject.Find("看板").transform.position, GameObject.Find("女の子").transform.position) <= 8 && Message == true) // 8 はなんとなくしっくり来たから。
        {
            MessageWindowManager.Open("看板に何か書いてある\n”偽物の道注意”...？");
            Message = false;
        }

        if (Vector3.Distance(GameObject.Find("氷　代わり").transform.position, GameObject.Find("女の子").transform.position) <= 5 && Message == true && GameObject.Find("Model1")?.activeSelf == true)
        {
            MessageWindowManager.Open("すごく大きな氷！\n上に木が乗ってるけど、さっきの看板と\n関係あるのかな？");
            Message = false;
        }

        // Message re-arms only when the girl is outside all six radii (12, 12, 10, 14, 8, 5), so
        // walking from one spot straight into another's radius shows no new hint.
        if (!(Vector3.Distance(GameObject.Find("氷_0").transform.position, GameObject.Find("女の子").transform.position) <= 12) &&
            !(Vector3.Distance(GameObject.Find("氷_1").transform.position, GameObject.Find("女の子").transform.position) <= 12) &&
            !(Vector3.Distance(GameObject.FindGameObjectWithTag("Goal").transform.position, GameObject.Find("女の子").transform.position) <= 10) &&
            !(Vector3.Distance(GameObject.FindGameObjectWithTag("Grass").transform.position, GameObject.Find("女の子").transform.position) <= 14) &&
            !(Vector3.Distance(GameObject.Find("看板").transform.position, GameObject.Find("女の子").transform.position) <= 8) &&
            !(Vector3.Distance(GameObject.Find("氷　代わり").transform.position, GameObject.Find("女の子").transform.position) <= 5))
        {
            Message = true;
        }
    }
}
