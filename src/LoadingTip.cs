/*
 * Shows a random entry of tips on the label each time the object is enabled. tips must hold at
 * least one entry.
 */
using TMPro;
using UnityEngine;

public class LoadingTip : MonoBehaviour
{
    TextMeshProUGUI textMesh;

    [TextArea(3, 5)]
    public string[] tips;

    private void Awake()
    {
        textMesh = GetComponent<TextMeshProUGUI>();
    }

    private void OnEnable()
    {
        SetText();
    }

    void SetText()
    {
        int randTip = Random.Range(0, tips.Length);

        textMesh.text = tips[randTip];
    }
}
