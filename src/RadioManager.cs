/*
 * Drives the carried radio. Enabling the component shows the radio object, and disabling it hides
 * the object, turns the radio off and mutes the source. Right-click toggles the radio on and off,
 * muting or unmuting the static and playing a button click. While the radio is on, Update starts a
 * broadcast whenever none is pending: after a random wait it plays a random clip, then returns to
 * the static. PlaySoundClip plays one-off sounds through the same source, such as the effigy's
 * scream.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RadioManager : MonoBehaviour
{
    public float minTime = 180f;
    public float maxTime = 600f;
    AudioSource source;
    AudioClip staticNoise;
    Radio radio;
    public AudioClip[] clips;
    public AudioClip button;
    public bool IsOn { get; private set;}
    bool hasPlayed;
    public static RadioManager instance;
    private bool hasTurnedOn;

    private void Awake() {
        if (instance != null && instance != this) {
            // Disabled first, so the duplicate's OnEnable and OnDisable never show or hide the radio.
            enabled = false;
            Destroy(this);
        }
        else {
            instance = this;
        }
        radio = FindObjectOfType<Radio>(true);
        source = GetComponent<AudioSource>();
        // The clip assigned in the scene is kept as the static so it can be restored after each
        // broadcast.
        staticNoise = source.clip;
    }

    private void OnEnable()
    {
        radio.gameObject.SetActive(true);
    }
    private void OnDisable()
    {
        if (radio != null && radio.gameObject.activeSelf) { 
            radio.gameObject.SetActive(false);
        }
        IsOn = false;
        hasTurnedOn = false;
        source.mute = true;
        // Deactivating the object stops the broadcast coroutine, so the static is put back and the
        // next broadcast may start.
        if (!gameObject.activeInHierarchy)
        {
            hasPlayed = false;
            source.clip = staticNoise;
        }
    }

    private void Update()
    {
        // PlaySound sets hasPlayed at once, so only one broadcast is pending. Turning the radio
        // off does not cancel one that is already waiting.
        if (!hasPlayed && hasTurnedOn) { 
            int randomIndex = Random.Range(0, clips.Length);
            StartCoroutine(PlaySound(clips[randomIndex]));
        }
        if (Input.GetMouseButtonDown(1))
        {
            if (!hasTurnedOn)
            {
                IsOn = true;
                hasTurnedOn = true;
                source.mute = false;
                // Playback is only started when it has stopped, so toggling mute resumes the
                // running sound.
                if (!source.isPlaying)
                {
                    source.Play();
                }
            }
            else
            {
                IsOn = false;
                hasTurnedOn = false;
                source.mute = true;
            }           
            source.PlayOneShot(button);
        }
    }

    public void PlaySoundClip(AudioClip clip) {
        source.PlayOneShot(clip);
    }
    public IEnumerator PlaySound(AudioClip clip) {
        hasPlayed = true;
        // The float overload can return either end, so the defaults give 180 to 600 seconds.
        float randomTimer = Random.Range(minTime, maxTime);
        yield return new WaitForSeconds(randomTimer);
        source.clip = clip;
        source.Play();
        Debug.Log(source.clip.name);
        // Waits the clip's length in scaled time, then restores the static. Clearing hasPlayed
        // lets Update queue the next broadcast.
        yield return new WaitForSeconds(source.clip.length);
        source.clip = staticNoise;
        source.Play();
        hasPlayed = false;
        Debug.Log(source.clip.name);
    }

}
