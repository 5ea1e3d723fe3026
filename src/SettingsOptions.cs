/// <summary>
/// The game setting that a SliderValueText slider drives; Null leaves the slider alone.
/// </summary>
public enum SettingsOptions {
    Null,
    RayLength,
    TimeScale,
    LauncherForce
}
