/*
 * Switches between the radio and lighter managers on the same object so that only one is active at
 * a time. Awake starts both disabled, enabling this component turns the radio on, disabling it
 * turns both off, and Q swaps them. Each frame an error is logged if both singletons are enabled.
 */
using UnityEngine;

public class InventoryManager : MonoBehaviour
{
    private RadioManager radioManager;
    private ZippoManager zippoManager;
    private void Awake()
    {
        radioManager = GetComponent<RadioManager>();
        zippoManager = GetComponent<ZippoManager>();

        // Awake runs before OnEnable, so a component that starts enabled then brings the radio up.
        radioManager.enabled = false; 
        zippoManager.enabled = false;
    }
    private void OnEnable()
    {        
        radioManager.enabled = true;
        zippoManager.enabled = false;        
    }
    private void OnDisable()
    {        
        radioManager.enabled = false;
        zippoManager.enabled = false;
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Q)) {
            // Any state other than radio-only, including both off, goes to the radio.
            if (radioManager.enabled && !zippoManager.enabled)
            {
                radioManager.enabled = false;
                zippoManager.enabled = true;
            }
            else
            {
                radioManager.enabled = true;
                zippoManager.enabled = false;
            }
        }

        // Reads the static instances, not the components fetched in Awake.
        if (RadioManager.instance.enabled && ZippoManager.instance.enabled) {
            Debug.LogError("Radio Manager and Zippo Manager cannot be enabled at the same time.");
        }
    }
}
