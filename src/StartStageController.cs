/*
 * Replays the start stage's changes each time the scene is loaded after a stage. At stageCount 1
 * it plays the blast sound, turns the player, spawns two blast prefabs on the left, removes the
 * first ball and swaps the teleporters. At stageCount 2 it does the same on the right side,
 * removes the second ball and opens the double door.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StartStageController : MonoBehaviour
{
    [SerializeField]
    GameObject Player;
    [SerializeField]
    GameObject hinge;
    [SerializeField]
    GameObject gate;
    [SerializeField]
    GameObject Bom1;
    [SerializeField]
    GameObject Bom2;
    [SerializeField]
    GameObject Tereporter1;
    [SerializeField]
    GameObject Tereporter2;
    [SerializeField]
    AudioSource Bom;
    [SerializeField]
    AudioSource Doa;

    Vector3 playerRotate;
    Vector3 rot1;
    Vector3 rot2;            		 // ヒンジについているドアの回転値を取得するのに使う変数
    bool oneShotStage1 =true;
    bool oneShotStage2 = true;

    // Start is called before the first frame update
    void Start()
    {
        // The cached rotations keep their x and z values, so later code changes only y.
        playerRotate = Player.transform.localEulerAngles;
        rot1 = hinge.transform.GetChild(0).localEulerAngles; // Doaのゲームオブジェクトにアタッチしてあるヒンジのゲームオブジェクトの子、(0)の方、つまり、開く方。
        rot2 = hinge.transform.GetChild(1).localEulerAngles;
        // The second teleporter stays hidden until the stageCount 1 branch swaps it in.
        Tereporter2.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // oneShotStage1 makes this run once per scene load even though stageCount stays 1.
        if (MessageWindowManager.stageCount == 1 && oneShotStage1 == true)
        {
            Bom.Play();
            // The stage-1 return sets the player's y rotation to -90 degrees; the stage-2 branch
            // below sets it to 90.
            playerRotate.y = -90.0f;
            Player.transform.localEulerAngles = playerRotate;
            Instantiate(Bom1, new Vector3(-155, 45, 0f), Quaternion.identity);
            Instantiate(Bom2, new Vector3(-155, 74, 0f), Quaternion.identity);
            Destroy(GameObject.Find("玉"));
            Tereporter1.SetActive(false);
            Tereporter2.SetActive(true);
            oneShotStage1 = false;
        }

        if (MessageWindowManager.stageCount == 2 && oneShotStage2 == true)
        {
            Bom.Play();
            playerRotate.y = 90.0f;
            Player.transform.localEulerAngles = playerRotate;
            Instantiate(Bom1, new Vector3(155, 45, 0f), Quaternion.identity);
            Instantiate(Bom2, new Vector3(155, 74, 0f), Quaternion.identity);
            Destroy(GameObject.Find("玉 (1)"));
            Tereporter2.SetActive(false);
            StartCoroutine("OpenDoa");
            oneShotStage2 = false;
        }   
    }

    IEnumerator OpenDoa()
    {
        Doa.Play();
        // i runs from 0 to 130, which takes 131 frames, turning child 0 to -130 degrees and child
        // 1 to +130 degrees around y, so the two leaves swing apart.
        for (int i = 0; i <= 130; i++)
        {
            rot1.y = -i;
            hinge.transform.GetChild(0).localEulerAngles = rot1;

            rot2.y = i;
            hinge.transform.GetChild(1).localEulerAngles = rot2;

            yield return new WaitForEndOfFrame(); // yield　returnは一度値を返すと、その場で停止し、次を呼ばれた時にその停止した場所から使ってくれる
        }

        gate = GameObject.Find("ゲート");
        gate.SetActive(true);
    }
}
