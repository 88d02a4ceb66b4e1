/*
 * Plays a sound half a second after the scene starts, then shows the load panel two seconds before
 * that sound ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SplashScreen : MonoBehaviour
{
    private AudioSource source;
    public AudioClip clip;
    public GameObject loadPanel;
    private void Awake()
    {
        // WaitForSeconds scales with timeScale, so this keeps the delays real-time even if an
        // earlier scene had paused time.
        Time.timeScale = 1f;
        source = GetComponent<AudioSource>();
        loadPanel.SetActive(false);
    }
    void Start()
    {
        StartCoroutine(SplashScreenTimer());
    }

    IEnumerator SplashScreenTimer()
    {
        yield return new WaitForSeconds(0.5f);
        source.PlayOneShot(clip);


        // For example, a 6 s clip shows the panel at 0.5 + 4 = 4.5 s.
        yield return new WaitForSeconds(clip.length - 2f);
        loadPanel.SetActive(true);
    }
}
