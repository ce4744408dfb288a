/*
 * Ties a Stage 1 block to Temperature_Stage1_Ice2. At 40 or more its ice child hides and physics
 * stops via isKinematic, and below 40 both return. Dropping under y -150 puts it back where it
 * started.
 */
using UnityEngine;

public class IceBlock2_Stage1 : MonoBehaviour
{
    [SerializeField]  private GameObject ice;

    private Rigidbody rig;
    
    private Vector3 startPos;

    private void Start()
    {
        rig=GetComponent<Rigidbody>();
        startPos=transform.position;
    }
    private void Update()
    {
        if(transform.position.y<=-150)
        {
            transform.position=startPos;
        }

        if(TemperatureManager.Temperature_Stage1_Ice2>=40)
        {
            ice.SetActive(false);
            rig.isKinematic=true;
        }else{
            ice.SetActive(true);
            rig.isKinematic=false;
        }
    }
}
