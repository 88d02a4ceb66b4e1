/*
 * Sets the child Light to on or off each frame to match RadioManager.instance.IsOn. The light is
 * looked up in Start.
 */
using UnityEngine;

public class Radio : MonoBehaviour
{
    Light radioLight;

    public Color on;
    public Color off;

    private void Start()
    {
        radioLight = GetComponentInChildren<Light>();
    }

    private void Update()
    {
        if(RadioManager.instance.IsOn)
        {
            radioLight.color = on;
        }
        else
        {
            radioLight.color = off;
        }
    }
}
