/*
 * Keeps the block in play by returning it to its start position after it falls to -150 or lower,
 * and melts or restores it from the stage-two ice temperature.
 */
using UnityEngine;



public class IceBlock_Stage2 : MonoBehaviour
{
    [SerializeField] private GameObject ice;

    private Rigidbody rig;

    private Vector3 startPos;


    private void Start()
    {
        rig = GetComponent<Rigidbody>();

        startPos = transform.position;
    }

    private void Update()
    {
        if (transform.position.y <= -150f)
        {
            transform.position = startPos;
        }

        if (TemperatureManager.Temperature_Stage2_Ice >= 40f)
        {
            ice.SetActive(false);

            // At 40 or above the ice object is hidden and physics no longer moves the body.
            rig.isKinematic = true;
        }
        else
        {

            ice.SetActive(true);

            //“–‚½‚è”»’è‚ğ•œŒ³‚·‚é
            rig.isKinematic = false;

        }

    }
}
