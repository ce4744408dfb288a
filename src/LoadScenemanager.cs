using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


    //This is the script that determines what scene to proceed to next from the Load scene.
public class LoadScenemanager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Started by name, so the string must match LoadScene.
        StartCoroutine("LoadScene");
    }
    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Picks the next scene from the title flag and MessageWindowManager.stageCount, loading after
    /// 3 seconds.
    /// </summary>
    private IEnumerator LoadScene()
    {
        //Stage 1 from start stage
        if (TitleButton.LoadStartStage)
        {
            // Reset first so a later visit to the load scene uses stageCount instead.
            TitleButton.LoadStartStage = false;
            yield return new WaitForSeconds(3.0f);
            // The checks below still run after this load; any other matching branch also waits and
            // loads.
            SceneManager.LoadScene("StartStage 1");
        }
        //Stage 2
        if (MessageWindowManager.stageCount == 0)
        {
            yield return new WaitForSeconds(3.0f);
            SceneManager.LoadScene("Stage1");
        }
        //Stage 3
        if (MessageWindowManager.stageCount == 1)
        {
            yield return new WaitForSeconds(3.0f);
            SceneManager.LoadScene("Stage2");
        }
        //End
        if (MessageWindowManager.stageCount == 2)
        {
            yield return new WaitForSeconds(3.0f);
            // Any stageCount outside 0 to 2 loads nothing.
            SceneManager.LoadScene("ClearStage");
        }
    }
}
