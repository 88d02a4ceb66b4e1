/*
 * Handles attack and footstep effects. Attack takes damageAmount from the scene's Health, plays a
 * random chop clip and runs the hit animation on HealthScreenUI. FootSteps plays the heartbeat
 * clip.
 */
using UnityEngine;

public class AnimationEvents : MonoBehaviour
{
    Health playerHealth;
    public int damageAmount = 25;

    AudioSource source;
    HealthScreenUI ui;

    public AudioClip[] chop;
    public AudioClip heartbeat;

    private void Awake()
    {
        playerHealth = FindObjectOfType<Health>();
        source = GetComponent<AudioSource>();
        // The true argument finds the HealthScreenUI even while its GameObject is inactive.
        ui = FindObjectOfType<HealthScreenUI>(true);
    }
    public void Attack()
    {
        playerHealth.TakeDamage(damageAmount);
        int randNum = Random.Range(0, chop.Length);

        source.PlayOneShot(chop[randNum]);
        ui.PlayHitAnimation();
    }

    public void FootSteps()
    {
        source.PlayOneShot(heartbeat);
    }
}
