/*
 * Rewrites a TextMeshPro label each frame with InteractionSettings' static glowstick count,
 * prefixed by " x ".
 */
using TMPro;
using UnityEngine;

public class GlowstickText : MonoBehaviour
{
    TextMeshProUGUI textMesh;
    private void Awake()
    {
        textMesh = GetComponent<TextMeshProUGUI>();
    }

    private void Update()
    {
        textMesh.text = " x " + InteractionSettings.GlowstickPickupCount.ToString();
    }
}
