/*
 * Rewrites a TextMeshPro label every frame with EffigySpawner's remaining effigy count, shown as
 * "x N".
 */
using TMPro;
using UnityEngine;

public class EffigyCounter : MonoBehaviour
{
    TextMeshProUGUI textMesh;

    private void Awake()
    {
        textMesh = GetComponent<TextMeshProUGUI>();
    }

    private void Update()
    {
        textMesh.text = "x " + EffigySpawner.instance.RemainingEffigy.ToString();
    }
}
