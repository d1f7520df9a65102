/*
 * Runs a rooftop fire cutscene from Start. With cutscene audio flagged on, it waits delay seconds
 * and then turns off the cutscene camera, replaces the dummy ambulance and fire truck with the
 * real ones, and reveals the characters and picking point. It then restores normal audio and
 * raises ShowLevelObjective.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RoofTopFireHandler : MonoBehaviour
{
    public delegate void ShowObjective();
    public static event ShowObjective ShowLevelObjective;
    public GameObject pickingPoint;
    public GameObject cutSceneCam;
    public GameObject dummyAmbulance;
    public GameObject dummyFireCar;
    public GameObject realAmbulance;
    public GameObject realFireCar;
    public GameObject characters;
    public float delay;

    void Start()
    {
        StartCoroutine(BuildingOnFire());
    }


    IEnumerator BuildingOnFire()
    {
        SoundManager.instance.SetCutScene3(true);
        yield return new WaitForSeconds(delay);
        cutSceneCam.SetActive(false);
        dummyAmbulance.SetActive(false);
        dummyFireCar.SetActive(false);
        characters.SetActive(true);
        realAmbulance.SetActive(true);
        realFireCar.SetActive(true);
        pickingPoint.SetActive(true);
        SoundManager.instance.SetCutScene3(false);

        // The null check skips the call when nothing has subscribed.
        if(ShowLevelObjective != null)
             ShowLevelObjective();
    }
}
