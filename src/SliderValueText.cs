/*
 * Links one settings slider to its label and to a shared setting: settingsType picks
 * StaticInfo.RayLength, Time.timeScale or StaticInfo.LauncherForce. Start saves the slider's first
 * value as the displayed default and schedules Calculate to repeat. Calculate rewrites the label
 * and pushes the value.
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderValueText : MonoBehaviour {
    public SettingsOptions settingsType;
    public Slider slider;
    public Text text;
    public float refreshTime;
    public float timeBeforeStart;

    float defaultVal;

    void Start () {
        // With Null the label is left alone and Calculate is never scheduled.
        if (settingsType != SettingsOptions.Null) {
            defaultVal = slider.value;
            if (settingsType == SettingsOptions.RayLength) 
                text.text = string.Empty + (int)slider.value + "\n<size=50>Default: " + defaultVal + "</size>";
            if (settingsType == SettingsOptions.TimeScale)
                text.text = string.Empty + System.Math.Round(slider.value,2) + "\n<size=50>Default: " + defaultVal + "</size>";
            if (settingsType == SettingsOptions.LauncherForce)
                text.text = string.Empty + (int)slider.value + "\n<size=50>Default: " + defaultVal + "</size>";
            // The first run waits timeBeforeStart and later runs come every refreshTime, both in
            // scaled seconds.
            InvokeRepeating("Calculate",timeBeforeStart,refreshTime);
        }
    }

    void Update () {
        // Invokes run on scaled time and stop at a time scale of 0, so Calculate runs here then,
        // and moving the slider off 0 starts time again.
        if (Time.timeScale == 0)
            Calculate();
    }

    public void Calculate () {
        if (settingsType == SettingsOptions.RayLength) {
            text.text = string.Empty + (int)slider.value + "\n<size=50>Default: " + defaultVal + "</size>";
            StaticInfo.RayLength = (int)slider.value;
        }
        if (settingsType == SettingsOptions.TimeScale) {
            text.text = string.Empty + System.Math.Round(slider.value,2) + "\n<size=50>Default: " + defaultVal + "</size>";
            Time.timeScale = slider.value;
        }
        if (settingsType == SettingsOptions.LauncherForce) {
            text.text = string.Empty + (int)slider.value + "\n<size=50>Default: " + defaultVal + "</size>";
            StaticInfo.LauncherForce = (int)slider.value;
        }
    }
}
