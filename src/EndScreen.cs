/*
 * Shows the end screen. On enable it frees the cursor, freezes time, hides the gameplay overlay
 * and disables the inventory. It plays a scream if the player's health is at zero or below, then
 * stops every other playing AudioSource and starts its own. ChangeLevel later loads level through
 * MenuButtons after waitTime seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EndScreen : MonoBehaviour
{
    public float waitTime = 30;
    [SerializeField] AudioSource source;
    public AudioClip scream;
    MenuButtons menu;
    public GameObject uiOverlay;
    public int level = 3;

    void OnEnable()
    {
        Health playerHealth = FindObjectOfType<Health>();

        Cursor.lockState = CursorLockMode.None;
        Time.timeScale = 0;

        InventoryManager inventory = FindObjectOfType<InventoryManager>();

        if(uiOverlay != null)
        {
            uiOverlay.SetActive(false);
        }

        if(inventory != null)
        {
            inventory.enabled = false;
        }

        if(playerHealth != null && playerHealth.currentHealth <= 0)
        {
            source.PlayOneShot(scream);
        }
        


        AudioSource[] sources = FindObjectsOfType<AudioSource>();

        foreach (AudioSource currentSource in sources)
        {
            if (currentSource != source && currentSource.isPlaying)
            {
                currentSource.Stop();
            }
            else if(currentSource == source && !currentSource.isPlaying)
            {
                currentSource.Play();
            }
        }
    }

    public void ChangeLevel()
    {
        StartCoroutine(LoadSceneTime());
    }

    IEnumerator LoadSceneTime()
    {
        menu = FindObjectOfType<MenuButtons>();

        // A realtime wait is needed because OnEnable set timeScale to 0, which would stall a
        // scaled WaitForSeconds forever.
        yield return new WaitForSecondsRealtime(waitTime);

        menu.GotoLevel(level);
    }
}
