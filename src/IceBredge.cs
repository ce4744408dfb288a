/*
 * Makes the bridge solid only when it is cold, and draws its melting through the material's cutoff
 * value; both are driven by the stage-two bridge temperature each frame.
 */
using UnityEngine;

public class IceBredge : MonoBehaviour
{
    //ƒƒbƒVƒ…
    [SerializeField] private MeshRenderer mesh;



    private void Start()
    {
        //“–‚½‚è”»’è‚ğ—}‚¦‚é
        transform.GetChild(1).gameObject.GetComponentInChildren<MeshCollider>().enabled = false;
    }

    private void Update()
    {
        //‚ ‚é‰·“x‚É‚È‚ç‚È‚¢‚Æ“–‚½‚è”»’è‚ªoz‚µ‚È‚¢
        if (TemperatureManager.Temperature_Stage2_IceBredge <= 15f) { 
            transform.GetChild(1).gameObject.GetComponentInChildren<MeshCollider>().enabled = true;
        }
        else
        {
            // Above 15 nothing can stand on the bridge. The cutoff below is (t/20 - 1) * 5, so a
            // temperature of 20 gives 0 and 25 gives 1.25.
            transform.GetChild(1).gameObject.GetComponentInChildren<MeshCollider>().enabled = false;
        }

        //ƒVƒF[ƒ_[‚Å’Y‚³‚ğ•`‰æ
        mesh.material.SetFloat("_Cutoff", (TemperatureManager.Temperature_Stage2_IceBredge / 20f - 1) * 5);

    }
}
