using UnityEngine;

/// <summary>
/// The loading cover. MainGame.Start shows it once the saves are loaded; it closes itself after
/// showTime seconds.
/// </summary>
public class LoadingScene : MonoBehaviour
{
    public static LoadingScene mThis;
    public float showTime = 1f;

    void Awake()
    {
        mThis = this;
    }

    public void Show()
    {
        gameObject.SetActive(true);
        Invoke("Hide", showTime);
    }

    void Hide()
    {
        gameObject.SetActive(false);
    }
}
