/*
 * Chooses which effigies stay in the scene and counts the burned ones toward a win. At Start each
 * effigy is collected and hidden if it is within 20 units of another listed effigy or within
 * checkDistance of a lamp in LampManager's list. Random hiding then trims the survivors to
 * effigyCount. LampManager builds its list in Awake, which runs before this Start. RemoveEffigy
 * lowers the remaining count and asks SpawnManager for another ghost. At zero it freezes time,
 * disables Pause and shows the win screen.
 */
using System.Collections.Generic;
using UnityEngine;

public class EffigySpawner : MonoBehaviour
{
    private List<Effigy> effigies = new List<Effigy>();   
    public LayerMask layer;
    public float checkDistance = 110f;
    [SerializeField] private int effigyCount = 5;
    public int RemainingEffigy { get; private set; }
    /// <summary>
    /// Singleton reference that effigies use to report a burn.
    /// </summary>
    public static EffigySpawner instance;
    public GameObject winScreen;

    private void Awake() {
        if (instance != null && instance != this) {
            // Destroy(this) removes only this component from the duplicate, not its GameObject.
            Destroy(this);
        }
        else {
            instance = this;
        }
        // The count starts at effigyCount no matter how many effigies survive placement.
        RemainingEffigy = effigyCount;
    }
    private void Start()
    {
        Effigy[] effigy = FindObjectsOfType<Effigy>(); 
        foreach (Effigy item in effigy) {
            effigies.Add(item);
            // Each candidate is listed before the checks, so later items see earlier survivors. Of
            // two close effigies, the second one visited is the one removed.
            if (DistanceCheck(item.transform)) {
                item.gameObject.SetActive(false);
                effigies.Remove(item);
            }
            if (LampCheck(item.transform)) {
                item.gameObject.SetActive(false);
                effigies.Remove(item);
            }
        }

        // Counts down from the survivor count to RemainingEffigy and hides one random active entry
        // per step. Drawing an already hidden entry undoes the decrement, so the step repeats.
        // Hidden entries stay in the list, so 8 survivors with a count of 5 hide exactly 3.
        for (int i = effigies.Count; i > RemainingEffigy; i--) {
            int randomIndex = Random.Range(0, effigies.Count);
            if (effigies[randomIndex].gameObject.activeSelf) {
                effigies[randomIndex].gameObject.SetActive(false);
            }
            else
            {
                i++;
            }
        }
    }

    private bool DistanceCheck(Transform item) {
        // Only colliders on the layer mask are tested, and the 20-unit radius is fixed, unlike
        // checkDistance.
        Collider[] hitColl = Physics.OverlapSphere(item.position, 20f, layer);
        if (hitColl.Length != 0) {
            foreach (Collider hit in hitColl) {
                GameObject hitObject = hit.gameObject;
                Effigy effigy = hitObject.GetComponent<Effigy>();
                // A hit without an Effigy gives null, which the list does not hold, so it is
                // ignored.
                if (hitObject != item.gameObject && effigies.Contains(effigy)) {
                    return true;
                }
            }
        }
        return false;
    }

    private bool LampCheck(Transform item) {
        Collider[] hitColl = Physics.OverlapSphere(item.position,checkDistance, layer);
        List<SafeLamp> spawnPoints = LampManager.instance.SpawnPoints();
        if (hitColl.Length != 0)
        {
            foreach (Collider hit in hitColl)
            {
                SafeLamp lamp = hit.GetComponent<SafeLamp>();
                // A hit counts if its SafeLamp is in LampManager's list, which also keeps randomly
                // hidden lamps. Hits without a SafeLamp give null and are skipped.
                if (spawnPoints.Contains(lamp))
                {
                    return true; 
                }
            }
        }
        return false;
    }
    
    public int RemoveEffigy(int remove) { 
        Pause pause = GetComponent<Pause>();
        if (RemainingEffigy > 0) {
            RemainingEffigy -= remove;
            // Each burn asks SpawnManager for one more ghost, and this happens before the win
            // check.
            SpawnManager.instance.AddYurei();

            // The win branch runs only when the count lands exactly on zero.
            if (RemainingEffigy == 0) {
                // Time is frozen, the Pause component is disabled and the cursor is unlocked so
                // the win screen can take the mouse.
                Time.timeScale = 0f;
                pause.enabled = false;
                winScreen.SetActive(true);
                Cursor.lockState = CursorLockMode.None;
            }
        }
        return RemainingEffigy;
    }

    private void OnDrawGizmos()
    {
        // Draws the lamp-check radius around each active listed effigy in the editor.
        Gizmos.color = Color.red;
        foreach (Effigy effigy in effigies)
        {
            if (effigy.gameObject.activeSelf)
            {
                Gizmos.DrawWireSphere(effigy.transform.position, checkDistance);
            }
        }
    }    
}
