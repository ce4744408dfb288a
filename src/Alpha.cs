/*
 * Waits 20 seconds, fades one Text and two RawImages up to opaque over about 100 frames, waits 5
 * more seconds and then loads the Title scene. All of this runs in one coroutine that Start
 * launches by name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Alpha : MonoBehaviour
{
    //白フェードで使うRawimageを取得
    public Text Cooldown;
    public RawImage Image1;
    public RawImage Image2;

    //同じく色を与えるやつ
    private float i;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine("AlphaControlle");//this.を省略したよ！
    }

    // Update is called once per frame
    void Update()
    {

    }

    private IEnumerator AlphaControlle()
    {

        yield return new WaitForSeconds(20.0f);
        i = 0;
        // Each frame Lerp gives an alpha of i + (1 - i) * 2 * deltaTime, so the alpha follows i.
        // For example, at 60 fps with i = 0.5 it is about 0.517, and i reaches 1 after about 100
        // frames.
        while (i < 1)
        {
            //それぞれの透明度と色味?（1の所に255にしても反映出来なかった）を指定し、色々計算したら出来てました
            Cooldown.color = Color.Lerp(new Color(255f, 255f, 255f, i), new Color(255f, 255f, 255f, 1f), 2f * Time.deltaTime);//0.1にしたら遅くなった 0-1.開始0　1-2.倍率1　2-3.終了1
            Image1.color = Color.Lerp(new Color(255f, 255f, 255f, i), new Color(255f, 255f, 255f, 1f), 2f * Time.deltaTime);
            Image2.color = Color.Lerp(new Color(255f, 255f, 255f, i), new Color(255f, 255f, 255f, 1f), 2f * Time.deltaTime);

            yield return new WaitForEndOfFrame();

            //フレームごとに透明度を+して0より大きくなっていき、白くなる
            i += 0.01f;
        }

        //白くなったら次のシーンへ
        yield return new WaitForSeconds(5.0f);
        SceneManager.LoadScene("Title");
    }
}
