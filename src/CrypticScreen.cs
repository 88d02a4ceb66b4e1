/*
 * Freezes game time when the object wakes, then after nine real seconds restores normal time and
 * hides this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CrypticScreen : MonoBehaviour
{
    private void Awake()
    {
        StartCoroutine(StartScene());    
    }

    private IEnumerator StartScene()
    {
        Time.timeScale = 0f;
        // A realtime wait is needed because a scaled wait would never finish while timeScale is
        // zero.
        yield return new WaitForSecondsRealtime(9f);
        Time.timeScale = 1f;
        gameObject.SetActive(false);
    }
}
