/*
 * Tracks a fill level that StartFill raises, while this object's own Update drains it on every
 * frame it is below maxFill. When the level reaches maxFill, the colliders are turned off and a
 * one-time burn starts. The burn plays the burning audio and particles and sends a scream through
 * the radio. After three seconds the spawner's remaining count drops by one and the object hides.
 * While the effigy is not full, its local audio is muted unless the radio is on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Effigy : MonoBehaviour
{
    public float maxFill = 100f; // this is the fill for burning effigy
    public float fillRate = 5f; // this is the fill up rate
    public float drainRate = 3f; // this is the drain rate
    public float currentFill { get; private set; } // this is the effigies current fill, it has no outside set.
    public GameObject selectable; 
    private ParticleSystem particles;
    private AudioSource source;
    public AudioClip burning;
    public AudioClip screams;
    /// <summary>
    /// Set when the burn coroutine starts, so later full frames do not start it again.
    /// </summary>
    private bool isBurning;

    private void Start() {
        source = GetComponent<AudioSource>();
        particles = GetComponentInChildren<ParticleSystem>();
        particles.Stop(); 
    }

    private void Update()
    {
        if (FillCheck()) {
            DisableColliders();            
            if (!isBurning)
            {
                StartCoroutine(StartBurn());
                isBurning = true;
            }
        }
        else {
            // Draining runs on every non-full frame. If StartFill is also called every frame, the
            // defaults give a net gain of 5 - 3 = 2 per second, so 100 is reached in 50 seconds.
            EmptyFill();
            // IsOn turns false whenever the radio manager is disabled, so switching to the lighter
            // also silences the effigy.
            if (RadioManager.instance.IsOn) {
                source.mute = false;
            }
            else {
                source.mute = true;
            }
        }
    }

    public float StartFill()
    {
        // Only the old level is checked, so the last increment can overshoot maxFill. FillCheck
        // uses >=, so an overshoot still counts as full.
        if (currentFill < maxFill) {
            currentFill += fillRate * Time.deltaTime; //this is to time the even fill of the object.
        }
        return currentFill;
    }

    public float EmptyFill()
    {
        if (currentFill > 0f)
        {
            currentFill -= drainRate * Time.deltaTime;
            // Clamps a large frame's overshoot, for example 0.1 - 3 * 0.05 = -0.05 becomes 0.
            if (currentFill < 0f)
            {
                currentFill = 0f;
            }
        }
        return currentFill;
    }

    private bool FillCheck()
    {
        if (currentFill >= maxFill) { 
            return true;
        }
        return false;
    }

    private IEnumerator StartBurn() {
        source.mute = false;
        source.clip = burning;
        source.Play();
        particles.Play();
        RadioManager.instance.PlaySoundClip(screams);
        // This is a scaled-time wait, so it stalls while timeScale is zero.
        yield return new WaitForSeconds(3);
        EffigySpawner.instance.RemoveEffigy(1);
        gameObject.SetActive(false);
    }
    private void DisableColliders()
    {
        Collider[] colliders = GetComponents<Collider>();
        foreach (Collider collider in colliders)
        {
            collider.enabled = false;
        }
    }
}
