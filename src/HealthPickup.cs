/*
 * Hides its selection highlight at Start. AddHealthBox adds addCount to the shared count and
 * destroys this pickup.
 */
using UnityEngine;

public class HealthPickup : MonoBehaviour
{
    [SerializeField] private int addCount = 1;
    public GameObject selectable;

    private void Start()
    {
        selectable.SetActive(false);
    }
    public void AddHealthBox()
    {
        InteractionSettings.AddHealthBox(addCount);
        Destroy(gameObject);
    }
}
