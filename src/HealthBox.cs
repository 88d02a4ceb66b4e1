/*
 * Pressing H heals the Health on the same object by healAmount and spends one pickup from the
 * shared InteractionSettings count. This happens only when the count is positive and health is
 * below its maximum.
 */
using UnityEngine;

public class HealthBox : MonoBehaviour
{
    public int healAmount = 25;

    public int startingCount = 3;

    private Health health;

    private void Awake()
    {
        health = GetComponent<Health>();
    }

    private void Start()
    {
        // Runs once per instance, so every HealthBox in the scene passes its own startingCount.
        InteractionSettings.AddHealthBox(startingCount);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.H))
        {
            if (InteractionSettings.HealthPickupCount > 0)
            {
                // Healing at full health is refused here, so no pickup is spent then.
                if (health.currentHealth < health.maxHealth)
                {
                    health.AddHealth(healAmount);
                    InteractionSettings.RemoveHealthbox(1);
                }
                else
                {
                    Debug.Log("At Full Health");
                }
            }
            else
            {
                Debug.Log("No Healthboxes");
            }
        }
    }
}
