/*
 * Opens a Stage 2 door by heating a box. With three items held and the player within 12 units, the
 * items show. On each frame the box is at 40 or more they shrink and the plane moves, and the
 * first such frame starts the hinge coroutine.
 */
using System.Collections;
using UnityEngine;

public class UseItem : MonoBehaviour
{
    [SerializeField]  private GameObject items;
    [SerializeField]  private GameObject plane;
    [SerializeField]  private GameObject player;
    [SerializeField]  private float heatPower;
    [SerializeField]  private GameObject hinges;
    [SerializeField]  private AudioSource Doa;

    private Vector3 playerPos;
    private Vector3 itemScale;
    private Vector3 rot1;
    private Vector3 rot2;
    private bool check;
    private bool doorOpened;

    private void Start()
    {
        itemScale=transform.localScale;
        items.gameObject.SetActive(false);
    }

    private void Update()
    {
        playerPos=player.transform.position;
        float distance=Vector3.Distance(playerPos,transform.position);
        if(GetItem.itemCount==3 && distance<=12f)
        {
            items.gameObject.SetActive(true);
            if(TemperatureManager.Temperature_Stage2_ItemBox>=40 && plane.transform.position.y<=24)
            {
                // Not scaled by time: with heatPower 0.01 the scale is multiplied by 0.99 each
                // frame, about 0.37 after 100 frames.
                items.transform.localScale*=1-heatPower;
                plane.transform.position+=transform.forward*heatPower;
                check=true;
            }
            // check is set on every heated frame; doorOpened lets the door coroutine start only once.
            if(check && !doorOpened)
            {
                check=false;
                doorOpened=true;
                StartCoroutine("OpenDoa");
            }
        }
    }

    private IEnumerator OpenDoa()
    {
        Doa.Play();
        // Runs 131 steps, one per frame: child 0 turns from 180 to 50 degrees and child 1 from 180
        // to 310, so hinges needs at least two children.
        for(int i=0;i<=130;i++)
        {
            rot1.y=180-i;
            hinges.transform.GetChild(0).localEulerAngles=rot1;
            rot2.y=180+i;
            hinges.transform.GetChild(1).localEulerAngles=rot2;
            yield return new WaitForEndOfFrame();
        }
    }
}
