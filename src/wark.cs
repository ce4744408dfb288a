/*
 * Moves and animates the player and spawns hot or cold effects. In the idle or run state, holding
 * W moves it forward. In idle, pressing the up or down arrow plays the power animation and spawns
 * an effect. Releasing either arrow, or any open message window, removes the effects and stops the
 * sound. The same arrow keys change temperatures in TemperatureManager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class wark : MonoBehaviour
{
    [SerializeField]  private AudioSource run;
    private Animator animator;

    bool Sounds=true;//SE再生の状態管理
    private bool Up_or_Down;
    private AudioSource Walk_SE;
    private AudioSource Power_SE;

    public ParticleSystem Hot;
    public ParticleSystem Cold;

    private Vector3 pos;
    private float speed=10;
    /// <summary>
    /// Units per second along forward; the default 10 moves about 0.167 per frame at 60 frames per
    /// second.
    /// </summary>
    public float  Speed
    {
        set
        {
            speed=value;
        }
        get
        {
            return speed;
        }
    }
    void Start()
    {
        animator = GetComponent<Animator>();
        // Component order matters: the first AudioSource on this object is taken as the walking
        // sound and the second as the power sound, so at least two are required.
        AudioSource[] audioSources=GetComponents<AudioSource>();
        Walk_SE=audioSources[0];
        Power_SE=audioSources[1];
        
    }
    void Update()
    {
        //それぞれのアニメーションを条件で呼び出しています
        
        //ハンドアクションが終わるまでDashの入力を受け付けないようにしています
        if(animator.GetCurrentAnimatorStateInfo(0).IsName("Armature|Idle") || animator.GetCurrentAnimatorStateInfo(0).IsName("Run"))
        {
            //移動
            //Dash
            if(Input.GetKey(KeyCode.W) && MessageWindowManager.alpha<=0)
            {
                // Sounds makes run.Play start once per held W instead of restarting each frame;
                // releasing W re-arms it.
                if(Sounds)
                {
                    run.Play();
                    Sounds=false;
                }
                animator.SetBool("Run",true);
                //Dashの移動速度
                transform.position += transform.forward * Speed * Time.deltaTime;
                
            }else{
                animator.SetBool("Run",false);
                run.Stop();
                Sounds=true;
            }
        }
        //Power
        if(Input.GetKeyDown(KeyCode.UpArrow) && animator.GetCurrentAnimatorStateInfo(0).IsName("Armature|Idle"))//Power
        {
            Up_or_Down=true;
            Power(pos,Up_or_Down);
            Power_SE.Play();
        }else if(Input.GetKeyDown(KeyCode.DownArrow))
        {
            if(animator.GetCurrentAnimatorStateInfo(0).IsName("Armature|Idle"))
            {
                Up_or_Down=false;
                Power(pos,Up_or_Down);
                Power_SE.Play();
            }
        }
        if(Input.GetKeyUp(KeyCode.UpArrow)||Input.GetKeyUp(KeyCode.DownArrow)||MessageWindowManager.alpha>0)
        {
            // Instantiate adds a "(Clone)" suffix to copies, so these names match effects spawned
            // from prefabs with those names.
            Destroy(GameObject.Find("加熱エフェクト(Clone)"));
            Destroy(GameObject.Find("冷却エフェクト(Clone)"));
            animator.SetBool("Power",false);
            Power_SE.Stop();
        }
        if(SceneManager.GetActiveScene().name=="Stage1")//ステージ1のときだけ通知を受け取る
        {
            Text_Stage1.GimmickMessage();
        }
        if(SceneManager.GetActiveScene().name=="Stage2")//ステージ2のときだけ通知を受け取る
        {
            Text_Stage2.GimmickMessage();
        }
    }

    private void Power(Vector3 pos,bool Up_or_Down)
    {
        pos=this.gameObject.transform.position;
        animator.SetBool("Power",true);
        if(Up_or_Down)
        {
            // Spawned 5 units above the player's current position with the player's rotation.
            Instantiate(Hot,new Vector3(pos.x,pos.y+5,pos.z),transform.rotation);
        }else
        {
            Instantiate(Cold,new Vector3(pos.x,pos.y+5,pos.z),transform.rotation);
        }
    }
}
