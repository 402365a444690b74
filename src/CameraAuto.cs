using UnityEngine;

/// <summary>
/// Screen fitting of the camera. uiOffsetScale is the scale from UI root offsets to local
/// positions that the tutorial finger uses; the stand-in screen is the design size, so it is 1.
/// </summary>
public class CameraAuto : MonoBehaviour
{
    public static float uiOffsetScale = 1f;
}
