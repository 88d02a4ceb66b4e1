/*
 * On enable, waits waitTime real seconds, unfreezes time and loads scene index level. For level 1
 * there is a 1 in 21 chance of loading scene 4 instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GoToLevel : MonoBehaviour
{
    public float waitTime = 13;
    public int level = 1;

    void OnEnable()
    {
        StartCoroutine(NextLevel());
    }

    IEnumerator NextLevel()
    {
        // The int overload excludes 21, so chance is 0 to 20.
        int chance = Random.Range(0, 21);
        Debug.Log(chance);

        yield return new WaitForSecondsRealtime(waitTime);
        Time.timeScale = 1;

        if(level == 1)
        {
            if(chance == 5)
            {
                SceneManager.LoadScene(4);
            }
            else
            {
                SceneManager.LoadScene(level);
            }
        }
        else
        {
            SceneManager.LoadScene(level);
        }
        
    }
}
