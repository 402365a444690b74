/*
 * Marks this cutter as collided the first time its trigger meets another FlyCutter that is
 * launched. It then reports the failure to UISmallGameOne once and plays a falling sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlyCutter : MonoBehaviour
{
    private bool isLaunch;
    private bool isCollsion;
    public UISmallGameOne uismallGameOne;
    public CanvasGroup canvasGroup;

    public bool IsCollsion
    {
        get { return isCollsion; }
    }

    public bool IsLaunch
    {
        get { return isLaunch; }
        set { isLaunch = value; }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        var flyCutter = other.GetComponent<FlyCutter>();

        if (flyCutter && flyCutter.IsLaunch && !IsCollsion)
        {
            isCollsion = true;
            uismallGameOne.LaunchFail(this);
            AudioManager.Instance.Play("Fork_Falling");
        }
    }
}
