/*
 * Starts the end scene at normal time with every listed ghost hidden, then after waitTime seconds
 * shows one randomly chosen ghost. Pressing E freezes time, frees the cursor, shows the end panel
 * and deactivates this object, which also stops a spawn coroutine that is still waiting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EndGameManager : MonoBehaviour
{
    public GameObject[] yureis;
    public float waitTime;
    public GameObject endPanel;

    private void Awake() {
        Time.timeScale = 1;
        foreach (GameObject item in yureis) { 
            item.SetActive(false);
        }
        StartCoroutine(WaitToSpawn());
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.E)) {
            Time.timeScale = 0;
            Cursor.lockState = CursorLockMode.None;
            endPanel.SetActive(true);
            gameObject.SetActive(false);
        }
    }

    IEnumerator WaitToSpawn() {
        // This is a scaled-time wait, so it relies on Awake having set timeScale back to 1.
        yield return new WaitForSeconds(waitTime);
        int randomIndex = Random.Range(0, yureis.Length);
        for (int i = 0; i < 1; i++)
        {
            yureis[randomIndex].SetActive(true);
        }
    }
}
