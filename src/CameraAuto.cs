using UnityEngine;

/// <summary>
/// Screen fitting of the camera. temp is the scale from UI root offsets to local positions that
/// the tutorial finger uses; the stand-in screen is the design size, so it is 1.
/// </summary>
public class CameraAuto : MonoBehaviour
{
    public static float temp = 1f;
}
