/*
 * Tracks the player's health. TakeDamage lowers it, and at zero or below it freezes time, shows
 * panelToActivate and frees the cursor. AddHealth raises it up to maxHealth and plays a sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class Health : MonoBehaviour
{

    public int maxHealth = 100;

    public int currentHealth { get; private set; }
    private AudioSource source;
    public AudioClip clip;

    public GameObject panelToActivate;

    private void Start()
    {
        currentHealth = maxHealth;
        source = GetComponent<AudioSource>();
    }

    public void TakeDamage(int damageAmount)
    {
        // Damage is ignored once health is at zero or below, so the death steps run once. Health
        // can still end below 0; for example, 10 minus 25 gives -15.
        if(currentHealth > 0)
        {
            currentHealth -= damageAmount;

            if(currentHealth <= 0)
            {
                
                Time.timeScale = 0;
                panelToActivate.SetActive(true);
                Cursor.lockState = CursorLockMode.None;
            }
        }
    }

    public void AddHealth(int healAmount)
    {
        if(currentHealth < maxHealth)
        {
            source.PlayOneShot(clip);
            // For example, 90 plus 25 gives 115, which is then clamped to 100.
            currentHealth += healAmount;

            if(currentHealth > maxHealth)
            {
                currentHealth = maxHealth;
            }
        }
    }
}
