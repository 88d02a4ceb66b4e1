/*
 * Holds the game paused behind a loading screen until E is pressed or StartGame is called. It then
 * restores time, re-enables the inventory and pause scripts, shows panel, locks the cursor and
 * deactivates itself.
 */
using UnityEngine;

public class LoadingIn : MonoBehaviour
{
    public GameObject panel;
    public GameObject skipText;

    InventoryManager inv;
    Pause pause;


    private void Awake()
    {
        inv = FindObjectOfType<InventoryManager>();
        pause = FindObjectOfType<Pause>();

        panel.SetActive(false);

        inv.enabled = false;
        pause.enabled = false;

        Time.timeScale = 0;
        Cursor.lockState = CursorLockMode.None;
    }

    private void Update()
    {
        if(Input.GetKeyDown(KeyCode.E))
        {
            StartGame();
        }
    }

    public void StartGame()
    {
        Time.timeScale = 1;
        inv.enabled = true;
        pause.enabled = true;

        panel.SetActive(true);

        skipText.SetActive(false);

        Cursor.lockState = CursorLockMode.Locked;

        // Deactivating this object stops Update, so E starts the game only once.
        gameObject.SetActive(false);
    }
}
