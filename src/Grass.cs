/*
 * Breaks the Stage 1 grass after it has been heated to 40 or more and then cooled to 0 or below.
 * The intact grass hides and the breaking grass shows, and 3.5 seconds later the breaking object
 * is destroyed.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Grass : MonoBehaviour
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
        if(TemperatureManager.Temperature_Stage1_Grass>=40)
        {
            // breakFlag never clears, so reaching 40 once is enough.
            breakFlag=true;
        }
        if(TemperatureManager.Temperature_Stage1_Grass<=0 && breakFlag && enableGrass)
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
