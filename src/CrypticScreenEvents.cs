/*
 * Shows the panel, swaps the audio source to clip and plays it, then loads the scene at build
 * index level once the clip's full length has passed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.SceneManagement;

public class CrypticScreenEvents : MonoBehaviour
{
    [SerializeField] private AudioSource source;

    public int level = 1;

    public AudioClip clip;

    public GameObject panel;

    public void GoToNextLevel()
    {
        panel.SetActive(true);
        StartCoroutine(LevelLoad());
    }

    IEnumerator LevelLoad()
    {
        source.Stop();
        yield return new WaitForEndOfFrame();
        source.clip = clip;
        source.Play();
        // WaitForSeconds uses scaled time, so a time scale of zero holds back the scene load.
        yield return new WaitForSeconds(clip.length);
        SceneManager.LoadScene(level);
    }
}
