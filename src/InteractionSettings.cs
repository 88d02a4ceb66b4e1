/*
 * Handles looking at and using world items. Each frame it hides the last highlighted selectable
 * and the progress slider, then sphere-casts from the main camera. Each of the three handlers then
 * re-shows the selectable of whatever was hit. Health boxes and glowsticks are taken with a single
 * click or E press. An effigy fills for as long as the button is held, but only while ZippoManager
 * reports it is on. Pickup totals live in static properties, so labels and other scripts can read
 * and change them without a reference.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class InteractionSettings : MonoBehaviour
{
    private Transform camTransform;
    private AudioSource source;
    public AudioClip clip;
    public float clickRadius = 10f;
    public float maxDist = 25f;
    public LayerMask layer;
    private GameObject selectable;
    /// <summary>
    /// These are static, so the counts would survive scene loads; Awake resets both to 0.
    /// </summary>
    public static int HealthPickupCount { get; private set; }
    public static int GlowstickPickupCount { get; private set; }

    public Slider slider;

    private void Awake()
    {
        camTransform = Camera.main.transform;
        source = GetComponent<AudioSource>();

        HealthPickupCount = 0;
        GlowstickPickupCount = 0;
    }

    private void Start()
    {
        slider.gameObject.SetActive(false);
    }

    private void Update()
    {
        // Hiding first and re-showing on a hit means a highlight stays visible only while the item
        // is under the cast.
        if(selectable != null)
        {
            selectable.SetActive(false);
            slider.gameObject.SetActive(false);
        }

        RaycastHit hit;

        if(Physics.SphereCast(camTransform.position, clickRadius, camTransform.forward, out hit, maxDist, layer))
        {
            HealthPickup healthPickup = hit.collider.GetComponent<HealthPickup>();
            GlowstickPickup glowstick = hit.collider.GetComponent<GlowstickPickup>();
            Effigy effigy = hit.collider.GetComponent<Effigy>();
            HealthBox(healthPickup);
            Glowstick(glowstick);
            Effigy(effigy);
        }
    }


    private void HealthBox(HealthPickup healthPickup)
    {
        if(healthPickup != null)
        {
            selectable = healthPickup.selectable;

            selectable.SetActive(true);

            // GetMouseButtonDown and GetKeyDown are true for only one frame, so each press takes
            // one pickup.
            if(Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.E))
            {
                source.PlayOneShot(clip);
                healthPickup.AddHealthBox();
            }
            
        }

    }

    private void Glowstick(GlowstickPickup glowstick)
    {
        if(glowstick != null)
        {
            selectable = glowstick.selectable;

            selectable.SetActive(true);

            if(Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.E))
            {
                source.PlayOneShot(clip);
                glowstick.AddGlowstick();
            }

        }
    }

    private void Effigy(Effigy effigy)
    {
        if(effigy != null)
        {
            selectable = effigy.selectable;

            selectable.SetActive(true);

            SliderSettings(effigy.currentFill, effigy.maxFill);

            if(ZippoManager.instance.IsOn)
            {
                // These held-input checks call StartFill on every frame the button stays down.
                if(Input.GetMouseButton(0) || Input.GetKey(KeyCode.E))
                {
                    effigy.StartFill();
                }
            }

        }
    }

    public static int AddHealthBox (int pickup)
    {
        HealthPickupCount += pickup;

        return HealthPickupCount;
    }

    public static int AddGlowstick(int pickup)
    {
        GlowstickPickupCount += pickup;

        return GlowstickPickupCount;
    }

    /// <summary>
    /// Nothing clamps the result at 0.
    /// </summary>
    public static int RemoveHealthbox(int removeCount)
    {
        HealthPickupCount -= removeCount;

        return HealthPickupCount;
    }

    public static int RemoveGlowstick(int removeCount)
    {
        GlowstickPickupCount -= removeCount;

        return GlowstickPickupCount;
    }

    /// <summary>
    /// maxValue is set before value, so the value is clamped to the new max, not the old one.
    /// </summary>
    public void SliderSettings(float value, float maxValue)
    {
        slider.gameObject.SetActive(true);
        slider.maxValue = maxValue;
        slider.value = value;
    }
}
