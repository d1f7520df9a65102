/*
 * Plays a scripted push each time the object is enabled: after one second the man's Animator and
 * gravity switch on so he falls, and four seconds later the cutscene camera closes, the picking
 * spot and dummy man appear and ShowLevelObjective fires.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PushPerson_RoofTop : MonoBehaviour
{
    public delegate void ShowObjective();
    public static event ShowObjective ShowLevelObjective;
    public GameObject gangster;
    public GameObject man;
    public GameObject cutscene_camera;
    public GameObject pickingSpot;
    public GameObject DummyMan;

    void OnEnable()
	{
        StartCoroutine(PushPerson());
    }

    IEnumerator PushPerson()
	{
        yield return new WaitForSeconds(1);
        man.GetComponent<Animator>().enabled = true;
        man.gameObject.GetComponent<Rigidbody>().useGravity = true;
        yield return new WaitForSeconds(4);
        cutscene_camera.SetActive(false);
        pickingSpot.SetActive(true);
        DummyMan.SetActive(true);

        if(ShowLevelObjective != null)
             ShowLevelObjective();
    }
}
