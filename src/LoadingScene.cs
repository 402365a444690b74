using UnityEngine;

/// <summary>
/// The loading cover. MainGame.Start shows it once the saves are loaded; it closes itself a second
/// later.
/// </summary>
public class LoadingScene : MonoBehaviour
{
    public static LoadingScene mThis;
    const float showTime = 1f;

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
