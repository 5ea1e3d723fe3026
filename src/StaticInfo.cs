/*
 * Settings shared between scripts: SliderValueText writes them and PlayerController reads them
 * every 0.1 seconds.
 */
using UnityEngine;

static public class StaticInfo {
    static public int RayLength = 10;
    static public int LauncherForce = 1000;
}
