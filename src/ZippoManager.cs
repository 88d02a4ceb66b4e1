/*
 * Tracks whether the lighter is lit. Enabling the component shows the lighter object, disabling it
 * hides the object and clears the lit state, and right-click toggles IsOn. A single instance is
 * kept as the static reference.
 */
using UnityEngine;

public class ZippoManager : MonoBehaviour
{
    public static ZippoManager instance;
    private Zippo zippo;
    public bool IsOn { get; private set; }
    private bool hasTurnedOn;

    private void Awake()
    {
        if (instance != null && instance != this)
        {
            // Disabled first, so the duplicate's OnEnable and OnDisable never show or hide the lighter.
            enabled = false;
            Destroy(this);
        }
        else
        {
            instance = this;
        }
        // Passing true also searches inactive objects, so a lighter that starts hidden is still
        // found.
        zippo = FindObjectOfType<Zippo>(true);
    }

    private void OnEnable()
    {
        zippo.gameObject.SetActive(true);
    }
    private void OnDisable()
    {
        zippo.gameObject.SetActive(false);
        IsOn = false;
        hasTurnedOn = false;
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(1))
        {
            // hasTurnedOn always matches IsOn, so each right-click flips both.
            if (!hasTurnedOn)
            {
                IsOn = true;
                hasTurnedOn = true;
            }
            else
            {
                IsOn = false;
                hasTurnedOn = false;
            }
        }
    }
}
