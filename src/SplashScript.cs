/*
 * Once the object starts, waits four seconds, then replaces the open scenes with the scene named
 * Loading.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashScript : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(LoadingScene());
    }

    IEnumerator LoadingScene()
    {
        // Counts scaled time, so a zero Time.timeScale stalls this wait.
        yield return new WaitForSeconds(4f);
        SceneManager.LoadScene("Loading");
    }
}
