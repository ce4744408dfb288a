/*
 * Drives Stage2's messages. On the first Stage2 frame with stageCount 1, it raises stageCount to 2
 * and opens the intro; the loader then goes to ClearStage next and Text_Start shows its last
 * message. GimmickMessage opens one hint at a time when the girl is near a puzzle object, gated by
 * the static message flag. The item box hint depends on GetItem.itemCount, and the ice bridge hint
 * depends on TemperatureManager.Temperature_Stage2_IceBredge.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Text_Stage2 : MonoBehaviour
{
    static bool message = true;
    /// <summary>
    /// Static and not reset in this class, so the ice-placed message opens at most once per run.
    /// </summary>
    static bool oneShot_ItemBox = true;
    static bool oneShot_Steam = true;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (SceneManager.GetActiveScene().name == "Stage2" && MessageWindowManager.stageCount == 1)
        {
            Text_Start.changeComment = true;
            MessageWindowManager.stageCount = MessageWindowManager.stageCount + 1;
            MessageWindowManager.Open("きっとここにもカギがあるはず\nどうにかして見つけなきゃ");
        }
    }

    public  static void GimmickMessage()
    {
        if (Vector3.Distance(GameObject.FindGameObjectWithTag("Ice").transform.position, GameObject.Find("女の子").transform.position) <= 12 && message == true && GameObject.Find("Model1")?.activeSelf == true)
        {
            MessageWindowManager.Open("氷だ\nつるつるしていてよく滑りそう");
            message = false;
        }

        if (Vector3.Distance(GameObject.FindGameObjectWithTag("ItemBox").transform.position, GameObject.Find("女の子").transform.position) <= 12 && message == true) // 12はちょうどよかったから。
        {
            // Counts from 0 to 2 give the need-ice hint each time message is true. A count of 3
            // gives the placed message once; after that, standing near the box opens nothing and
            // message stays true.
            if (GetItem.itemCount == 1 || GetItem.itemCount == 2 || GetItem.itemCount == 0)
            {
                MessageWindowManager.Open("電気が流れてないみたいだ\nここに水をためたら流れるかも\n必要なのは氷3つくらいかな");
                message = false;
            }
            if (GetItem.itemCount == 3 && oneShot_ItemBox == true)
            {
                MessageWindowManager.Open("氷を3つ置いた");
                message = false;
                oneShot_ItemBox = false;
            }
        }

        if (Vector3.Distance(GameObject.Find("Grass").transform.position, GameObject.Find("女の子").transform.position) <= 10 && message == true && GameObject.Find("ガラス1")?.activeSelf == true) // 10 はなんとなくしっくり来たから。
        {
            MessageWindowManager.Open("これはガラスだ\nガラスって高い温度差で割れやすいって\n聞いたことある気がする");
            message = false;
        }

        if (Vector3.Distance(GameObject.FindGameObjectWithTag("Goal").transform.position, GameObject.Find("女の子").transform.position) <= 10 && message == true) // 10 はなんとなくしっくり来たから。
        {
            MessageWindowManager.Open("カギの形に水が溜まってる\nこれを冷やしたら...");
            message = false;
        }

        if (Vector3.Distance(GameObject.Find("IceBredge").transform.position, GameObject.Find("女の子").transform.position) <= 22 && message == true) // 22はちょうどよかったから。
        {
            // 15 or lower counts as frozen; for example, 15 opens the frozen text and 16 opens the
            // text about standing water.
            if (TemperatureManager.Temperature_Stage2_IceBredge <= 15)
            {
                MessageWindowManager.Open("凍ってる");
                message = false;
            }
            else
            {
                MessageWindowManager.Open("水が溜まってて渡れそうにない");
                message = false;
            }
        }

        // message re-arms only outside all six radii, which include a 15 radius around the
        // Steam-tagged object, so a hint seen before approaching the steam machine keeps message
        // false while the girl is there.
        if (!(Vector3.Distance(GameObject.Find("氷 (2)").transform.position, GameObject.Find("女の子").transform.position) <= 12) && // 12はちょうどよかったから。
            !(Vector3.Distance(GameObject.FindGameObjectWithTag("Steam").transform.position, GameObject.Find("女の子").transform.position) <= 15) && // 15はちょうどよかったから。
            !(Vector3.Distance(GameObject.FindGameObjectWithTag("ItemBox").transform.position, GameObject.Find("女の子").transform.position) <= 12) && // 12はちょうどよかったから。
            !(Vector3.Distance(GameObject.Find("Grass").transform.position, GameObject.Find("女の子").transform.position) <= 10) && // 10はちょうどよかったから。
            !(Vector3.Distance(GameObject.FindGameObjectWithTag("Goal").transform.position, GameObject.Find("女の子").transform.position) <= 10) && // 10はちょうどよかったから。
            !(Vector3.Distance(GameObject.Find("IceBredge").transform.position, GameObject.Find("女の子").transform.position) <= 22)) // 22はちょうどよかったから。
        {
            message = true;
        }
    }
}
