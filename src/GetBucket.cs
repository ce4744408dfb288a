/*
 * Offers a bucket pickup when the player comes near and removes it if accepted. Update compares
 * the distance to Player against two thresholds. The coroutine opens a yes/no message, waits for
 * the shared ItemCount.ClickButton flag, then reads MessageWindowManager.Yes_or_No to decide.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


    public class GetBucket : MonoBehaviour
    {
        [SerializeField]  private GameObject Player;
        [SerializeField]  private ParticleSystem ItemGetEffect;
        [SerializeField]  private AudioSource Far_n;

        private Vector3 myPos;
        private Vector3 playerPos;
        private float distance;
        /// <summary>
        /// Starts false, so the prompt cannot appear until the player has first been at least 17
        /// units away.
        /// </summary>
        private bool oneShotPlay;

        private void Start()
        {
            myPos=this.transform.position;
        }

        private void Update()
        {
            playerPos=Player.transform.position;
            distance=Vector3.Distance(myPos,playerPos);
            if(distance>=17)//離れたらもう一度、タイムラインが流れるようにする
            {
                oneShotPlay=true;
            }
            // Between 12 and 17 units neither branch runs, so at 14 units the flag keeps its value
            // and staying near does not reopen the prompt.
            if(distance<=12 && oneShotPlay)//距離が縮まったら
            {
                StartCoroutine("Bucket_Get");
                oneShotPlay=false;//一回だけタイムラインが流れるようにする
            }
        }
        private IEnumerator Bucket_Get()
        {
            MessageWindowManager.Open2("水の入ったバケツだ\nアイテムをもっていく？");//アイテムの名前を取得して表示させる
            yield return new WaitUntil(()=>ItemCount.ClickButton);

            if(MessageWindowManager.Yes_or_No)
            {
                Instantiate(ItemGetEffect,myPos,Quaternion.identity);
                Far_n.Play();
                GetItem.getBucket=true;
                // Clearing the flag on both branches makes the next WaitUntil block again until a
                // new click.
                ItemCount.ClickButton=false;
                this.gameObject.SetActive(false);
            }else
            {
                ItemCount.ClickButton=false;
            }
        }
    }
