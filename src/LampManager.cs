/*
 * Picks in Awake which SafeLamp objects remain, so components can read the result in their Start.
 * Each lamp is listed, then hidden and dropped if another listed lamp lies within checkDistance.
 * Random hiding then cuts the list to activeLights. SpawnPoints returns that same list, and
 * randomly hidden lamps stay in it as inactive entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class LampManager : MonoBehaviour
{
    private SafeLamp[] lamps;
    private List<SafeLamp> activeLamps = new List<SafeLamp>();
    public float checkDistance = 50f;
    public int activeLights;
    public static LampManager instance;

    private void Awake() {
        if (instance != null && instance != this) {
            // Destroy(this) removes only the duplicate component, but the lamp selection below
            // still runs for it.
            Destroy(this);
        }
        else {
            instance = this;
        }
        lamps = FindObjectsOfType<SafeLamp>();
        foreach (SafeLamp lamp in lamps) {
            activeLamps.Add(lamp);
            if (DistanceCheck(lamp.transform)) {
                lamp.gameObject.SetActive(false);
                activeLamps.Remove(lamp);
            }            
        }

        // Each step hides one random active lamp, and drawing an already hidden one repeats the
        // step. For example, 9 survivors with activeLights 4 hide 5.
        for (int i = activeLamps.Count; i > activeLights; i--) {
            int randomIndex = Random.Range(0, activeLamps.Count);
            if (activeLamps[randomIndex].gameObject.activeSelf) {
                activeLamps[randomIndex].gameObject.SetActive(false);
            }
            else
            {
                i++;
            }
        }
    }

    private bool DistanceCheck(Transform lampToCheck) {
        // There is no layer mask here, so every collider in range is tested, but only lamps still
        // in the list make this lamp too close.
        Collider[] hitColl = Physics.OverlapSphere(lampToCheck.position, checkDistance);
        if (hitColl.Length != 0) {
            foreach (Collider hit in hitColl) {
                GameObject hitObject = hit.gameObject;
                SafeLamp safeLamp = hitObject.GetComponent<SafeLamp>();
                if (hitObject != lampToCheck.gameObject && activeLamps.Contains(safeLamp)) { 
                    return true;
                }    
            }
        }
        return false;
    }

    public List<SafeLamp> SpawnPoints() {
        // Returns the live list rather than a copy, so callers see and share any change to it.
        return activeLamps;
    }

    private void OnDrawGizmos() { 
        Gizmos.color = Color.green;
        foreach (SafeLamp lamp in activeLamps)
        {
            if (lamp.gameObject.activeSelf) { 
                Gizmos.DrawWireSphere(lamp.transform.position, checkDistance);
            }
        }
    }
}
