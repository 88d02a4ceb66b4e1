/*
 * Holds the player's stamina and its slider. StaminaDrain spends stamina and shows the slider.
 * StaminaRegen restores it after a delay, plays an exhausted sound once when it bottoms out, and
 * hides the slider when full.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Stamina : MonoBehaviour
{
    AudioSource sound;

    [SerializeField] AudioClip sfx;

    [SerializeField] Slider staminaSlider;
    bool isExhausted;

    [SerializeField] private float maxStamina = 100f;
    [HideInInspector] public float currentStamina { get; private set; }
    public float drainRate = 5f;
    public float rechargeRate = 2f;

    private void Awake()
    {
        sound = GetComponent<AudioSource>();

        currentStamina = maxStamina;

        staminaSlider.value = currentStamina;
        staminaSlider.maxValue = maxStamina;
    }

    public float StaminaDrain()
    {
        if(currentStamina > 0)
        {
            // With drainRate 5, stamina falls about 5 per second, so 100 lasts about 20 seconds;
            // it can end slightly below 0.
            currentStamina -= drainRate * Time.deltaTime;

            staminaSlider.gameObject.SetActive(true);
        }

        staminaSlider.value = currentStamina;

        return currentStamina;
    }

    public float StaminaRegen()
    {
        if(currentStamina < maxStamina)
        {
            // At 1 or below the delay is 5 seconds instead of 1.5, and isExhausted lets the sound
            // play only once per exhaustion.
            if(currentStamina <= 1)
            {
                StartCoroutine(StaminaRegenRate(5));

                if(!isExhausted)
                {
                    sound.PlayOneShot(sfx);
                    isExhausted = true;
                }
            }
            else
            {
                StartCoroutine(StaminaRegenRate(1.5f));

                isExhausted = false;
            }

        }

       

        if(currentStamina >= maxStamina)
        {
            staminaSlider.gameObject.SetActive(false);
            currentStamina = maxStamina;
        }

        staminaSlider.value = currentStamina;

        return currentStamina;
    }

    IEnumerator StaminaRegenRate(float time)
    {
        yield return new WaitForSeconds(time);
        // Each call adds one frame's share of rechargeRate after its delay. Called every frame,
        // this gives about rechargeRate per second.
        currentStamina += rechargeRate * Time.deltaTime;
    }
}
