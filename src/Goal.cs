/*
 * Controls the Stage 1 goal. Each frame the material cutoff follows the key temperature. When the
 * player stands in the trigger with the key at 0 or below, a timeline plays and the canvas hides,
 * and 8.5 seconds later "StartStage 1" loads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Playables;
using System.Collections;

public class Goal : MonoBehaviour
{
    [SerializeField]  private MeshRenderer mesh;//マテリアルを操作するためにMeshRendererを所得する
    [SerializeField]  private GameObject playable;//キャストを入れる
    [SerializeField]  private Canvas canvas;
    private PlayableDirector director;//Playableクラスを所得する
    private bool started;

    private void Start()
    {
        director=playable.GetComponent<PlayableDirector>();
    }

    /// <summary>
    /// Temperature_Stage1_Key is a float, so the division is not integer: the key at 35 gives
    /// (1.75-1)*5 = 3.75, at 20 gives 0 and at 0 gives -5.
    /// </summary>
    private void Update()
    {
        //textureのアクセント.  アクセントの値は-1~1   ゴールのtextureがちょうどいい感じになるようにしています
        mesh.material.SetFloat("_Cutoff",(TemperatureManager.Temperature_Stage1_Key/20-1)*5);
    }

    private void OnTriggerStay(Collider other)
    {
        if(other.gameObject.tag=="Player")
        {
            //　鍵の温度が0℃以下になったら
            if(TemperatureManager.Temperature_Stage1_Key<=0 && !started)
            {
                 // Starts once; the timeline then loads the next scene.
                 started=true;
                 StartCoroutine("PlayTimeLine");
            }
        }
    }
    private IEnumerator PlayTimeLine()
    {
        director.Play();
        canvas.enabled=false;
        // A nonzero alpha blocks W movement and power effects in wark while the timeline runs; it
        // returns to 0 just before the scene change.
        MessageWindowManager.alpha=0.01f;
        yield return new WaitForSeconds(85f/10);
        MessageWindowManager.alpha=0;
        director.Stop();
        SceneManager.LoadScene("StartStage 1");
    }
}
