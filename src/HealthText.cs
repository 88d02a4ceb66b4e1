/*
 * Shows the scene's Health.currentHealth each frame, followed by " % ", on a TextMeshPro label. A
 * Health must exist when Awake runs.
 */
using TMPro;
using UnityEngine;

public class HealthText : MonoBehaviour
{
    TextMeshProUGUI textMesh;
    Health health;

    private void Awake()
    {
        textMesh = GetComponent<TextMeshProUGUI>();
        
        health = FindObjectOfType<Health>();
        
    }

    // Update is called once per frame
    void Update()
    {
        textMesh.text = health.currentHealth.ToString() + " % ";
    }
}
