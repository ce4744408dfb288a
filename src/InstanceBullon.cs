/*
 * Spawns one copy of the prefab at the prefab's own position on start, and a second copy 120
 * seconds later through a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InstanceBullon : MonoBehaviour
{
    [SerializeField] private GameObject Bullon;


    private void Start()
    {
        //ˆê‰ñÕb‚Å¶¬’x‚ê’x‚ê‚ÅŒÄ‚Ño‚·
        Instantiate(Bullon, Bullon.transform.position, Quaternion.identity);

        // The coroutine is started by name, so the string must match the method name.
        StartCoroutine("CreateBullon");
    }


    private void Update()
    {

    }

    private IEnumerator CreateBullon()
    {
        yield return new WaitForSeconds(120);

        Instantiate(Bullon, Bullon.transform.position, Quaternion.identity);
    }


 }
