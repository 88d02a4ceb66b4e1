/*
 * Backs the settings menu. Awake loads the saved volumes, screen mode and mouse sensitivity from
 * PlayerPrefs into the UI. Each setter saves its value and applies it to the AudioMixer, the
 * screen, or the "Mouse" key read by MouseLook and PlayerLocomotion.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Windows;
using UnityEngine.UI;
using TMPro;

public class Settings : MonoBehaviour
{
    public AudioMixer master;
    public Slider masterVol, radioVol, mouseS;
    public TMP_Dropdown fullscreen;

    public static float MouseSensitivity { get; private set; } 

    private void Awake()
    {
        masterVol.value = PlayerPrefs.GetFloat("Master", 0.5f);
        radioVol.value = PlayerPrefs.GetFloat("Radio", 0.5f);
        fullscreen.value = PlayerPrefs.GetInt("Windowed", 0);
        mouseS.value = PlayerPrefs.GetFloat("Mouse", 25);

        Debug.Log(UnityEngine.Screen.fullScreenMode);
    }
    //Sets Audio Mixters
    public void SetMasterVol(float vol)
    {
        PlayerPrefs.SetFloat("Master", vol);
        // Converts the slider's level to decibels: 1 gives 0 dB, 0.5 about -6 dB and 0.1 gives -20
        // dB. The mixer uses the slider's value, while vol is only saved.
        master.SetFloat("Master Vol", Mathf.Log10(masterVol.value)*20);
    }
    public void SetRadioVol(float vol)
    {
        PlayerPrefs.SetFloat("Radio", vol);
        master.SetFloat("Radio Vol", Mathf.Log10(radioVol.value)*20);
    }
    public void SetFullScreen(int set)
    {
        PlayerPrefs.SetInt("Windowed", set);
        // 0 is exclusive fullscreen, 1 is a fullscreen window and 2 is windowed. Any other value
        // is saved but leaves the mode unchanged.
        switch(set)
        {
            case 0:
                UnityEngine.Screen.fullScreenMode = FullScreenMode.ExclusiveFullScreen;
                break;

            case 1:
                UnityEngine.Screen.fullScreenMode = FullScreenMode.FullScreenWindow;
                break;

            case 2:
                UnityEngine.Screen.fullScreenMode = FullScreenMode.Windowed;
                break;
        }

        Debug.Log(UnityEngine.Screen.fullScreenMode);
    }

    public void SetMouseSens(float set)
    {
        PlayerPrefs.SetFloat("Mouse", set);
        MouseSensitivity = PlayerPrefs.GetFloat("Mouse");
    }
}
