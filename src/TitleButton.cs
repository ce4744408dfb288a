/*
 * Runs the title screen, where each button plays a click sound. Start sets the static
 * LoadStartStage flag and loads "LoadScene" after 2 seconds, exit quits, and the controls canvas
 * opens from its button and closes with Space.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class TitleButton : MonoBehaviour
{
    [SerializeField]
    Button button;

    [SerializeField]
    Canvas canvas;

    [SerializeField]
    AudioSource audio1;
    [SerializeField]
    AudioSource audio2;

    public static bool LoadStartStage;

    private void Start()
    {
        canvas.enabled=false;
        // Selecting a button at start gives keyboard navigation an initial focus.
        button.Select();
    }
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Space))
        {
            audio1.Stop();
            audio2.Play();
            canvas.enabled=false;
        }
    }
    public void OnClickGameStart()
    {
        audio1.Play();
        LoadStartStage=true;
        StartCoroutine("Wait");
    }

    public void OnClickGameExit()
    {
        audio1.Play();
        Application.Quit();
    }

    public void OnClickController()
    {
        audio1.Play();
        canvas.enabled=true;
    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(2);
        SceneManager.LoadScene("LoadScene");
    }
}
