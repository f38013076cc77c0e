/*
 * Resets the time scale to 1 so the scaled wait runs in real seconds, then loads build scene 1
 * after the delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadMainMenu : MonoBehaviour
{
    public float timeToLoadLevel;

    void Start()
    {
        Time.timeScale = 1;
        StartCoroutine(LoadMainMenuMethod(timeToLoadLevel));
    }

    IEnumerator LoadMainMenuMethod(float timeToLoad)
    {
        yield return new WaitForSeconds(timeToLoad);
        SceneManager.LoadScene(1);
    }
}
