/*
 * Gives a spawned shell a forward push of random strength and removes it half a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShellRemover_Handler : MonoBehaviour
{
    void Awake()
    {
        // Integer Random.Range excludes 70, so the force is between 40 and 69.
        GetComponent<Rigidbody>().AddForce(this.transform.forward * Random.Range(40, 70));
        StartCoroutine(delayed_ObjectPool_Destroyer());
    }

    IEnumerator delayed_ObjectPool_Destroyer()
    {
        yield return new WaitForSeconds(0.5f);
        Destroy(this.GetComponent<Transform>().gameObject);
    }
}
