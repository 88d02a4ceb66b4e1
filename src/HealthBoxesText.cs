/*
 * Rewrites a TextMeshPro label each frame with InteractionSettings' static health-pickup count,
 * shown as " x N".
 */
using TMPro;
using UnityEngine;

public class HealthBoxesText : MonoBehaviour
{
    TextMeshProUGUI text;

    private void Awake()
    {
        text = GetComponent<TextMeshProUGUI>();
    }

    private void Update()
    {
        text.text = " x " + InteractionSettings.HealthPickupCount.ToString();
    }
}
