/*
 * Thins the placed pickups at Start, first glowsticks and then health boxes. Random indices are
 * drawn until the configured number of picks has landed on active objects. Every pickup of that
 * type not picked is then deactivated.
 */
using System.Collections.Generic;
using UnityEngine;

public class PickupManager : MonoBehaviour
{
    private GlowstickPickup[] glowsticks;
    private HealthPickup[] healthboxes;
    private List<GlowstickPickup> glowstickPickups = new List<GlowstickPickup>();
    private List <HealthPickup> healthPickups = new List<HealthPickup>();
    public int glowstickCount = 20;
    public int healthboxCount = 12;

    private void Start()
    {
        GlowstickSpawner();
        HealthBoxSpawner();
    }

    private void GlowstickSpawner() {
        glowsticks = FindObjectsOfType<GlowstickPickup>();

        for (int i = 0; i < glowstickCount; i++)
        {            
            int randomIndex = Random.Range(0, glowsticks.Length);
            if (glowsticks[randomIndex].gameObject.activeSelf) {
                glowstickPickups.Add(glowsticks[randomIndex]);
            }
            else {
                // Drawing an inactive pickup repeats the pick, so the loop needs at least one
                // active pickup to end.
                i--;
            }
        }
        
        // This second pass decides what stays: anything not picked is hidden.
        foreach (GlowstickPickup glowstick in glowsticks) {
            if (!glowstickPickups.Contains(glowstick)) { 
                glowstick.gameObject.SetActive(false);
            }
        }
    }

    private void HealthBoxSpawner() {
        healthboxes = FindObjectsOfType<HealthPickup>();

        // Same draw-and-retry pattern as the glowsticks, with healthboxCount picks.
        for (int i = 0; i < healthboxCount; i++)
        {            
            int randomIndex = Random.Range(0, healthboxes.Length);
            if (healthboxes[randomIndex].gameObject.activeSelf) {
                healthPickups.Add(healthboxes[randomIndex]);
            }
            else {
                i--;
            }
        }

        foreach (HealthPickup healthbox in healthboxes)
        {
            if (!healthPickups.Contains(healthbox))
            {
                healthbox.gameObject.SetActive(false);
            }
        }
    }
}
