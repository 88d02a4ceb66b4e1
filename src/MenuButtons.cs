/*
 * Loads scenes by build index with time restored, and quits after a short pause.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuButtons : MonoBehaviour
{
    public void GotoLevel(int level)
    {
        SceneManager.LoadScene(level);
        // timeScale is global and persists across scene loads, so this unpauses the next scene.
        Time.timeScale = 1;
    }

    public void QuitGame()
    {
        StartCoroutine(QuitTime());
    }

    IEnumerator QuitTime()
    {
        // A realtime wait still finishes while timeScale is 0.
        yield return new WaitForSecondsRealtime(2f);
        Application.Quit();

    }
}
