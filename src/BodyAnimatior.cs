/*
 * Runs two independent, self-repeating random timers on an animated body. One fires the Animator's
 * Swing trigger every minTime to maxTime seconds. The other plays a random clip every soundTimeMin
 * to soundTimeMax seconds. Update restarts each coroutine once the coroutine clears its flag, so
 * at most one of each runs at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BodyAnimatior : MonoBehaviour
{
    public float maxTime = 600;
    public float minTime = 300;
    public float soundTimeMin = 5;
    public float soundTimeMax = 15;
    Animator anim;
    AudioSource source;
    public AudioClip[] clips;
    bool hasPlayed;
    public bool canRotate;
    bool soundPlaying;


    private void Awake()
    {
        anim = GetComponent<Animator>();
        source = GetComponentInChildren<AudioSource>();

        if (canRotate)
        {
            // The integer overload gives a whole-degree yaw from 0 to 358.
            float randNum = Random.Range(0, 359);

            transform.rotation = Quaternion.Euler(0, randNum, 0);
        }
    }

    private void Update()
    {
        if (!hasPlayed)
        {
            StartCoroutine(PlayAnimation());
            hasPlayed = true;
        }
        if (!soundPlaying)
        {
            soundPlaying = true;
            StartCoroutine(PlaySound());
        }
    }

    IEnumerator PlayAnimation()
    {
        float randTime = Random.Range(minTime, maxTime);
        yield return new WaitForSeconds(randTime);

        anim.SetTrigger("Swing");
        hasPlayed = false;
    }

    IEnumerator PlaySound()
    {
        float randTime = Random.Range(soundTimeMin, soundTimeMax);
        yield return new WaitForSeconds(randTime);
        int randClip = Random.Range(0, clips.Length);
        float randVolume = Random.Range(0.25f, 0.4f);
        source.PlayOneShot(clips[randClip]);
        source.volume = randVolume;
        // Waiting for the clip's length keeps the next sound from starting until this one has
        // finished.
        yield return new WaitForSeconds(clips[randClip].length);
        soundPlaying = false;
    }
}
