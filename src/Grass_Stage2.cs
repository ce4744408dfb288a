/*
 * Breaks the Stage 2 grass once Temperature_Stage2_Grass has reached 40 or more and then fallen to
 * 0 or below. The intact grass hides, the breaking version shows, and it is destroyed 3.5 seconds
 * later.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Grass_Stage2 : MonoBehaviour
{
    [SerializeField]  private GameObject breakGrass;
    [SerializeField]  private GameObject grass;
    
    private bool breakFlag;
    private bool enableGrass=true;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if(TemperatureManager.Temperature_Stage2_Grass>=40)
        {
            // Never reset here, so one visit to 40 arms the break.
            breakFlag=true;
        }
        if(TemperatureManager.Temperature_Stage2_Grass<=0 && breakFlag && enableGrass)
        {
            grass.SetActive(false);
            breakGrass.SetActive(true);
            StartCoroutine("GrassDelete");
        }
    }
    private IEnumerator GrassDelete()
    {
        yield return new WaitForSeconds(3.5f);//アニメーションにあわせて調整
        enableGrass=false;
        Destroy(breakGrass);
    }
}
