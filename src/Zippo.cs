using UnityEngine;

public class Zippo : MonoBehaviour
{
    Light flame;

    private void Start()
    {
        flame = GetComponentInChildren<Light>();
    }

    /// <summary>
    /// Shows the flame only while the lighter is lit.
    /// </summary>
    private void Update()
    {
        if(ZippoManager.instance.IsOn)
        {
            flame.enabled = true;
        }
        else
        {
            flame.enabled = false;
        }
    }
}
