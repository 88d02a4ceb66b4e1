using UnityEngine;

/// <summary>
/// The hit overlay: shown and played each time a ghost hits the player.
/// </summary>
public class HealthScreenUI : MonoBehaviour
{
    Animator anim;

    private void Awake()
    {
        anim = GetComponent<Animator>();
    }

    public void PlayHitAnimation()
    {
        // Showing the overlay first wakes it, so anim is set even when it started hidden.
        gameObject.SetActive(true);
        anim.SetTrigger("Hit");
    }
}
