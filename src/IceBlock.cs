/*
 * Melts and refreezes a Stage 1 ice block from Temperature_Stage1_Ice1. At 40 or more the ice
 * object hides and the Rigidbody goes kinematic; below 40 both revert. A fall below y -150 returns
 * it to its start.
 */
using UnityEngine;

public class IceBlock : MonoBehaviour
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

        if(TemperatureManager.Temperature_Stage1_Ice1>=40)
        {
            ice.SetActive(false);
            rig.isKinematic=true;
        }else{
            ice.SetActive(true);
            rig.isKinematic=false;
        }
    }
}
