/*
 * Hides its selection highlight at Start. AddGlowstick adds addAmount to the shared stock and
 * destroys this pickup.
 */
using UnityEngine;

public class GlowstickPickup : MonoBehaviour
{
    public GameObject selectable;
    [SerializeField] private int addAmount = 2;

    private void Start()
    {
        selectable.SetActive(false);
    }

    public void AddGlowstick() {
        InteractionSettings.AddGlowstick(addAmount);
        Destroy(gameObject);
    }
}
