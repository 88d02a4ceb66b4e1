/*
 * Throws glowsticks from a shared stock kept by InteractionSettings, and Start adds startingAmount
 * to that stock. On F, if any remain, a prefab copy spawns just ahead at a fixed height and is
 * pushed forward with an impulse, and one is taken from the count. A throw sound plays half a
 * second later, and hasPlayed allows at most one pending sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Glowstick : MonoBehaviour
{
    public GameObject glowStick;
    public float yHeight = 2f;
    public float throwForce = 5f;
    public int startingAmount = 10;
    private Transform thisTransform;
    AudioSource source;
    public AudioClip clip;
    bool hasPlayed;

    private void Start()
    {
        source = GetComponent<AudioSource>();
        thisTransform = this.transform;
        InteractionSettings.AddGlowstick(startingAmount);
    }
    private void Update()
    {
        // Keeps this object's x and z but replaces y with yHeight, so throws start at the same
        // world height.
        Vector3 spawnHeight = new Vector3(thisTransform.position.x, yHeight, thisTransform.position.z);
        if (Input.GetKeyDown(KeyCode.F)) {
            if (InteractionSettings.GlowstickPickupCount > 0)
            {
                // forward is a unit vector, so dividing by 1.5 places the stick about 0.67 units
                // ahead of the thrower.
                GameObject localStick = Instantiate(glowStick, spawnHeight + thisTransform.forward / 1.5f, thisTransform.rotation);
                Rigidbody rb = localStick.GetComponent<Rigidbody>();
                // The prefab must have a Rigidbody, and Impulse applies throwForce at once as a
                // momentum change.
                rb.AddForce(thisTransform.forward * throwForce, ForceMode.Impulse);
                if (!hasPlayed) { 
                    StartCoroutine(PlaySound());
                    hasPlayed = true;
                }
                InteractionSettings.RemoveGlowstick(1);
            }
            else { Debug.Log("No more Glowsticks"); }
        }
    }
    private IEnumerator PlaySound() {
        yield return new WaitForSeconds(0.5f);
        source.PlayOneShot(clip);
        // Cleared only after the sound plays, so quick repeated throws within half a second share
        // a single sound.
        hasPlayed = false;
    }
}
