/*
 * Offers this ice as a pickup when the player comes near. Update arms a one-time prompt, and the
 * coroutine waits on the shared static click flag; on yes it plays the effects, adds to the item
 * count and hides this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ItemCount : MonoBehaviour
{

    [SerializeField] private GameObject Player;

    [SerializeField] private ParticleSystem ItemGetEffect;

    [SerializeField] private AudioSource Fwa_n;


    private Vector3 myPos;

    private Vector3 playerPos;

    private float distance;

    private bool oneShotPlay = false;

    public static bool ClickButton = false;


    private void Start()
    {
        myPos = transform.position;
    }

    private void Update()
    {
        playerPos = Player.transform.position;

        distance = Vector3.Distance(myPos, playerPos);

        // Moving 17 or more away arms the prompt, and coming within 16 fires it once, so it does
        // not reopen every frame. A player who starts inside 16 gets no prompt until stepping out.
        if (distance >= 17) {

            oneShotPlay = true;
            
        }

        if (distance <= 16 && oneShotPlay == true)
        {

            oneShotPlay = false;


            StartCoroutine("WaitClickButton");

        } // if

    }



    private IEnumerator WaitClickButton()
    {
        MessageWindowManager.Open2("この氷は小さくて持っていけそう\nアイテムをとる？");

        yield return new WaitUntil(() => ClickButton == true);

        if (MessageWindowManager.Yes_or_No == true)
        {

            Instantiate(ItemGetEffect,
                myPos,
                Quaternion.identity);

            Fwa_n.Play();

            GetItem.itemCount += 1;

            // Cleared so the next prompt waits for a fresh click.
            ClickButton = false;

            this.gameObject.SetActive(false);

        }
        else
        {
            ClickButton = false;

            yield break;
        }




    }
}
