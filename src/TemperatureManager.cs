/*
 * Holds every adjustable temperature as static fields that the gimmick scripts read, and lets the
 * player change them with the arrow keys. Each frame in the active stage, every gimmick within its
 * range is raised or lowered at 10 per second, clamped to -1..51 and copied into Temperature,
 * which disappear and freeze read. The bar object shows only while at least one gimmick is in
 * range. Start caches the Stage1 positions and calls Reset, so each load of a scene holding this
 * component restores the starting values.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TemperatureManager:MonoBehaviour
{
    [SerializeField]  private Text temperatureText;
    [SerializeField]  private GameObject Player;
    [SerializeField]  private GameObject TempBar;

    /// <summary>
    /// Mirrors whichever gimmick was adjusted last while in range; only this class can write it,
    /// and it keeps its value after the player walks away.
    /// </summary>
    public static float Temperature{get;private set;}=20;
    /// <summary>
    /// Stage 1 values, each read by its own gimmick script: Ice1 to Ice4 by the IceBlock scripts,
    /// Grass by Grass and Key by Goal.
    /// </summary>
    public static float Temperature_Stage1_Ice1;
    public static float Temperature_Stage1_Ice2;
    public static float Temperature_Stage1_Ice3;
    public static float Temperature_Stage1_Ice4;
    public static float Temperature_Stage1_Grass;
    public static float Temperature_Stage1_Key;
    /// <summary>
    /// Cached once in Start while Stage1 is active; in other scenes they stay at zero and are not
    /// read.
    /// </summary>
    private Vector3 grassPos_Stage1;
    private Vector3 ice1Pos_Stage1;
    private Vector3 ice2Pos_Stage1;
    private Vector3 ice3Pos_Stage1;
    private Vector3 ice4Pos_Stage1;
    private Vector3 goalPos_Stage1;


    /// <summary>
    /// Stage 2 values; Grass and Key feed Grass_Stage2 and Goal_Stage2, and ItemBox feeds UseItem.
    /// </summary>
    public static float Temperature_Stage2_Ice;
    public static float Temperature_Stage2_Grass;
    public static float Temperature_Stage2_ItemBox;
    public static float Temperature_Stage2_Steam;
    public static float Temperature_Stage2_Key;
    public static float Temperature_Stage2_IceBredge;
    /// <summary>
    /// Unlike the Stage 1 positions, these are refreshed by GameObject.Find on every Stage2 frame.
    /// </summary>
    private Vector3 grassPos_Stage2;
    private Vector3 icePos_Stage2;
    private Vector3 itemBoxPos_Stage2;
    private Vector3 elevatorPos_Stage2;
    private Vector3 goalPos_Stage2;
    private Vector3 iceBredgePos_Stage2;

    void Start()
    {
        // Limits the lookups to Stage1, where every named object must exist or Find returns null
        // and reading its transform throws.
        if(SceneManager.GetActiveScene().name=="Stage1")
        {
        grassPos_Stage1=GameObject.Find("Grass").transform.position;
        ice1Pos_Stage1=GameObject.Find("氷_0").transform.position;
        ice2Pos_Stage1=GameObject.Find("氷\u3000代わり").transform.position;
        ice3Pos_Stage1=GameObject.Find("氷_1").transform.position;
        ice4Pos_Stage1=GameObject.Find("氷柱").transform.position;
        goalPos_Stage1=GameObject.Find("Goal").transform.position;
        }

        // Runs after the lookups in every scene, so static values left over from an earlier scene
        // or attempt are overwritten at startup.
        Reset();
    }
    void Update()
    {
        // The blocks below are independent, so standing in several ranges adjusts all of them at
        // once, and Temperature ends up with the last one in order, the key when near the goal.
        if(SceneManager.GetActiveScene().name=="Stage1")
        {
            // "up" and "down" are the arrow keys; the change is 10 per second held, so at 60
            // frames per second each frame adds about 0.167, and raising an ice block from 10 to
            // 40 takes 3 seconds.
            if(Vector3.Distance(grassPos_Stage1,Player.transform.position)<=14f)
            {
                if(Input.GetKey("up"))
                {
                    Temperature_Stage1_Grass+=10*Time.deltaTime;
                }
                if(Input.GetKey("down"))
                {
                    Temperature_Stage1_Grass-=10*Time.deltaTime;
                }
                // Clamping after the change keeps the value in -1..51: 50.9 plus 0.167 gives
                // 51.067, which becomes 51, and -0.9 minus 0.167 becomes -1.
                if(Temperature_Stage1_Grass<=-1)Temperature_Stage1_Grass=-1;
                if(Temperature_Stage1_Grass>51)Temperature_Stage1_Grass=51;
                // Copying after the clamp keeps Temperature inside the same -1..51 range.
                Temperature=Temperature_Stage1_Grass;
            }
            if(Vector3.Distance(ice1Pos_Stage1,Player.transform.position)<=12f)
            {
                if(Input.GetKey("up"))
                {
                    Temperature_Stage1_Ice1+=10*Time.deltaTime;
                }
                if(Input.GetKey("down"))
                {
                    Temperature_Stage1_Ice1-=10*Time.deltaTime;
                }
                if(Temperature_Stage1_Ice1<=-1)Temperature_Stage1_Ice1=-1;
                if(Temperature_Stage1_Ice1>51)Temperature_Stage1_Ice1=51;
                Temperature=Temperature_Stage1_Ice1;
            }
            // Range here is 6, and the hide test below uses 6 for this object too.
            if(Vector3.Distance(ice2Pos_Stage1,Player.transform.position)<=6f)
            {
                if(Input.GetKey("up"))
                {
                    Temperature_Stage1_Ice2+=10*Time.deltaTime;
                }
                if(Input.GetKey("down"))
                {
                    Temperature_Stage1_Ice2-=10*Time.deltaTime;
                }
                if(Temperature_Stage1_Ice2<=-1)Temperature_Stage1_Ice2=-1;
                if(Temperature_Stage1_Ice2>51)Temperature_Stage1_Ice2=51;
                Temperature=Temperature_Stage1_Ice2;
            }
            if(Vector3.Distance(ice3Pos_Stage1,Player.transform.position)<=12f)
            {
                if(Input.GetKey("up"))
                {
                    Temperature_Stage1_Ice3+=10*Time.deltaTime;
                }
                if(Input.GetKey("down"))
                {
                    Temperature_Stage1_Ice3-=10*Time.deltaTime;
                }
                if(Temperature_Stage1_Ice3<=-1)Temperature_Stage1_Ice3=-1;
                if(Temperature_Stage1_Ice3>51)Temperature_Stage1_Ice3=51;
                Temperature=Temperature_Stage1_Ice3;
            }
             // The ice4 range of 20 and the goal range of 10 are repeated in the hide test below,
             // so both places must change together.
             if(Vector3.Distance(ice4Pos_Stage1,Player.transform.position)<=20f)
            {
                if(Input.GetKey("up"))
                {
                    Temperature_Stage1_Ice4+=10*Time.deltaTime;
                }
                if(Input.GetKey("down"))
                {
                    Temperature_Stage1_Ice4-=10*Time.deltaTime;
                }
                if(Temperature_Stage1_Ice4<=-1)Temperature_Stage1_Ice4=-1;
                if(Temperature_Stage1_Ice4>51)Temperature_Stage1_Ice4=51;
                Temperature=Temperature_Stage1_Ice4;
            }
             if(Vector3.Distance(goalPos_Stage1,Player.transform.position)<=10f)
            {
                if(Input.GetKey("up"))
                {
                    Temperature_Stage1_Key+=10*Time.deltaTime;
                }
                if(Input.GetKey("down"))
                {
                    Temperature_Stage1_Key-=10*Time.deltaTime;
                }
                if(Temperature_Stage1_Key<=-1)Temperature_Stage1_Key=-1;
                if(Temperature_Stage1_Key>51)Temperature_Stage1_Key=51;
                Temperature=Temperature_Stage1_Key;
            }
            //　プレイヤーから遠い場合はバーを非表示
            if(Vector3.Distance(grassPos_Stage1,Player.transform.position)>14f &&
            Vector3.Distance(ice1Pos_Stage1,Player.transform.position)>12f &&
            Vector3.Distance(ice2Pos_Stage1,Player.transform.position)>6f &&
            Vector3.Distance(ice3Pos_Stage1,Player.transform.position)>12f &&
            Vector3.Distance(ice4Pos_Stage1,Player.transform.position)>20f &&
            Vector3.Distance(goalPos_Stage1,Player.transform.position)>10f)
            {
                // The bar hides only when the player is outside every range used above; being
                // inside any one of them shows it.
                TempBar.SetActive(false);
            }else{
                TempBar.SetActive(true);
            }
        }

        // A separate if rather than else, so in any scene other than Stage1 and Stage2 both blocks
        // are skipped.
        if(SceneManager.GetActiveScene().name=="Stage2")
        {
            // All six names must exist in Stage2; a missing one makes Find return null, and the
            // update then throws each frame.
            grassPos_Stage2=GameObject.Find("Grass").transform.position;
            icePos_Stage2=GameObject.Find("氷 (2)").transform.position;
            itemBoxPos_Stage2=GameObject.Find("箱").transform.position;
            elevatorPos_Stage2=GameObject.Find("エレベーター").transform.position;
            goalPos_Stage2=GameObject.Find("Goal").transform.position;
            iceBredgePos_Stage2=GameObject.Find("IceBredge").transform.position;

            if(Vector3.Distance(grassPos_Stage2,Player.transform.position)<=12f)
            {
                if(Input.GetKey("up"))
                {
                    Temperature_Stage2_Grass+=10*Time.deltaTime;
                }
                if(Input.GetKey("down"))
                {
                    Temperature_Stage2_Grass-=10*Time.deltaTime;
                }
                if(Temperature_Stage2_Grass<=-1)Temperature_Stage2_Grass=-1;
                if(Temperature_Stage2_Grass>51)Temperature_Stage2_Grass=51;
                Temperature=Temperature_Stage2_Grass;
            }
            if(Vector3.Distance(icePos_Stage2,Player.transform.position)<=12f)
            {
                if(Input.GetKey("up"))
                {
                    Temperature_Stage2_Ice+=10*Time.deltaTime;
                }
                if(Input.GetKey("down"))
                {
                    Temperature_Stage2_Ice-=10*Time.deltaTime;
                }
                if(Temperature_Stage2_Ice<=-1)Temperature_Stage2_Ice=-1;
                if(Temperature_Stage2_Ice>51)Temperature_Stage2_Ice=51;
                Temperature=Temperature_Stage2_Ice;
            }
            if(Vector3.Distance(itemBoxPos_Stage2,Player.transform.position)<=12f)
            {
                if(Input.GetKey("up"))
                {
                    Temperature_Stage2_ItemBox+=10*Time.deltaTime;
                }
                if(Input.GetKey("down"))
                {
                    Temperature_Stage2_ItemBox-=10*Time.deltaTime;
                }
                if(Temperature_Stage2_ItemBox<=-1)Temperature_Stage2_ItemBox=-1;
                if(Temperature_Stage2_ItemBox>51)Temperature_Stage2_ItemBox=51;
                Temperature=Temperature_Stage2_ItemBox;
            }
            // The elevator's position drives the Steam value; no separate steam object is looked
            // up.
            if(Vector3.Distance(elevatorPos_Stage2,Player.transform.position)<=12f)
            {
                if(Input.GetKey("up"))
                {
                    Temperature_Stage2_Steam+=10*Time.deltaTime;
                }
                if(Input.GetKey("down"))
                {
                    Temperature_Stage2_Steam-=10*Time.deltaTime;
                }
                if(Temperature_Stage2_Steam<=-1)Temperature_Stage2_Steam=-1;
                if(Temperature_Stage2_Steam>51)Temperature_Stage2_Steam=51;
                Temperature=Temperature_Stage2_Steam;
            }
            if(Vector3.Distance(goalPos_Stage2,Player.transform.position)<=10f)
            {
                if(Input.GetKey("up"))
                {
                    Temperature_Stage2_Key+=10*Time.deltaTime;
                }
                if(Input.GetKey("down"))
                {
                    Temperature_Stage2_Key-=10*Time.deltaTime;
                }
                if(Temperature_Stage2_Key<=-1)Temperature_Stage2_Key=-1;
                if(Temperature_Stage2_Key>51)Temperature_Stage2_Key=51;
                Temperature=Temperature_Stage2_Key;
            }
            // The bridge has the widest range, 22, matching its entry in the hide check below.
            if(Vector3.Distance(iceBredgePos_Stage2,Player.transform.position)<=22f)
            {
                if(Input.GetKey("up"))
                {
                    Temperature_Stage2_IceBredge+=10*Time.deltaTime;
                }
                if(Input.GetKey("down"))
                {
                    Temperature_Stage2_IceBredge-=10*Time.deltaTime;
                }
                if(Temperature_Stage2_IceBredge<=-1)Temperature_Stage2_IceBredge=-1;
                if(Temperature_Stage2_IceBredge>51)Temperature_Stage2_IceBredge=51;
                Temperature=Temperature_Stage2_IceBredge;
            }

            //　プレイヤーから遠い場合はバーを非表示
            if(Vector3.Distance(grassPos_Stage2,Player.transform.position)>12f &&
            Vector3.Distance(icePos_Stage2,Player.transform.position)>12f  &&
            Vector3.Distance(itemBoxPos_Stage2,Player.transform.position)>12f &&
            Vector3.Distance(elevatorPos_Stage2,Player.transform.position)>12f &&
            Vector3.Distance(goalPos_Stage2,Player.transform.position)>10f &&
            Vector3.Distance(iceBredgePos_Stage2,Player.transform.position)>22f)
            {
                // Same rule as in Stage1: the bar is hidden only when all six distances exceed
                // their ranges.
                TempBar.SetActive(false);
            }else{
                TempBar.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Sets the shared display value to 20 and every gimmick to its starting value. Ice starts at
    /// 10, below the 40 melt threshold, and each key starts at 35, so it must be cooled to 0 to
    /// open its goal. Unity's editor also calls a method named Reset when the component is added or
    /// reset.
    /// </summary>
    public void Reset()
    {
        Temperature=20;
        
        Temperature_Stage1_Ice1=10;
        Temperature_Stage1_Ice2=10;
        Temperature_Stage1_Ice3=10;
        Temperature_Stage1_Ice4=10;
        Temperature_Stage1_Grass=20;
        Temperature_Stage1_Key=35;

        // In Stage 2 the bridge also starts at 35, the ice at 10 and the item box at 20, which
        // UseItem needs raised to 40.
        Temperature_Stage2_Ice=10;
        Temperature_Stage2_Grass=20;
        Temperature_Stage2_ItemBox=20;
        Temperature_Stage2_Steam=20;
        Temperature_Stage2_Key=35;
        Temperature_Stage2_IceBredge=35;

    }
}
