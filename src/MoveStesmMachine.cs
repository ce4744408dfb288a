/*
 * Runs the steam-machine puzzle. Near the machine with the bucket, a yes/no prompt asks whether to
 * pour water. Once water is poured and TemperatureManager's steam temperature is 45 or more, a
 * second prompt offers the elevator, which fades the screen to black, moves the player and fades
 * back. Both coroutines wait for ItemCount.ClickButton, which the yes/no buttons set, read
 * MessageWindowManager.Yes_or_No and then clear the flag.
 */
using System.Collections;
using UnityEngine;

public class MoveStesmMachine : MonoBehaviour
{
    [SerializeField]
    GameObject Player;
    [SerializeField]
    ParticleSystem SteamEffect;
    [SerializeField]
    AudioSource Elevator;

    private Vector3 myPos;
    private Vector3 playerPos;
    private float distance;
    private float temp;
    private bool inWater = false;
    private bool oneShotPlay = false;

    private void Start()
    {
        MessageWindowManager.alpha = 0; // blackBackの透明度を確実に0からにするため
        myPos = transform.position;
    }

    private void Update()
    {
        playerPos = Player.transform.position;
        distance = Vector3.Distance(myPos, playerPos);
        temp = TemperatureManager.Temperature_Stage2_Steam;

        // oneShotPlay re-arms only at 17 or more, so the water prompt returns only after the
        // player walks away and comes back within 16; between 16 and 17 nothing changes.
        if (distance >= 17)
        {
            oneShotPlay = true;
        }

        if (distance <= 16 && oneShotPlay == true && GetItem.getBucket == true)
        {
            StartCoroutine("InWater");
            oneShotPlay = false;
        }

        // Clearing inWater at once keeps this coroutine from starting again on the following
        // frames.
        if (temp >= 45 && inWater == true && distance <= 16)
        {
            StartCoroutine("MoveEre");
            inWater = false;
        }
    }
    // グローバルに置くやつ
    private IEnumerator InWater()
    {
        MessageWindowManager.Open2("これは蒸気機関かな...\n水が入れれるけど、水をいれる？");
        // 暗黙的
        yield return new WaitUntil(() => ItemCount.ClickButton);
        // ITemCount.~がtrueなら、MessageWindowManager.YはTrue,それ以外はfalse　　True,False,Trueならs…
        inWater = MessageWindowManager.Yes_or_No;
        if (inWater == true && GetItem.getBucket == true)
        {
            ItemCount.ClickButton = false;
            MessageWindowManager.Open("水を入れた");
            GetItem.getBucket = false;

        }
        else
            ItemCount.ClickButton = false;
    }
    private IEnumerator MoveEre()
    {
        MessageWindowManager.Open2("熱くなって蒸気機関が動いた\nエレベーターに乗る?");
        Instantiate(SteamEffect, myPos, new Quaternion(0, 90, 90, 0)); // 意味分からないがとにかく変数名 , 入れる値
        yield return new WaitUntil(() => ItemCount.ClickButton);
        if (MessageWindowManager.Yes_or_No == true && temp >= 45)
        {
            ItemCount.ClickButton = false;

            // 21 steps of 0.05, one per frame, take the overlay alpha from 0 to about 1.05 before
            // the player is moved.
            for (int i = 0; i <= 20; i++)
            {
                MessageWindowManager.PlusAlpha();
                yield return new WaitForEndOfFrame();
            }

            Elevator.Play();
            yield return new WaitForSeconds(1f);
            GetComponentInChildren<Animator>().enabled = true;
            Player.transform.position = new Vector3(-6, 15, 190);

            yield return new WaitForSeconds(5f);
            Elevator.Stop();

            for (int i = 0; i <= 20; i++)
            {
                MessageWindowManager.MinusAlpha();
                yield return new WaitForEndOfFrame();
            }
        }
        else
        {
            // Answering No re-arms both flags, so while the player stays within 16 and the
            // temperature stays at 45 or more, the elevator prompt reopens on the next frame.
            ItemCount.ClickButton = false;
            inWater = true;
            oneShotPlay = true;
        }
    }
}
