/*
 * Handles the scarecrow button: plays the click sound, advances the speed hint once the guide is
 * finished, then passes the click on to GameManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetAllScript : MonoBehaviour
{
    public Button clickBt;
    // Start is called before the first frame update
    void Start()
    {
        clickBt.onClick.AddListener(()=> {
            AudioManager.Instance.BtClick();
            Debug.Log("点击了稻草人");
            if (GuideCtro.guideData.isGuided == true)
            {
                MonoSingleton<UIGuidePanel>.Instance.RunWeakCall(WeakType.Speed);
                MonoSingleton<UIGuidePanel>.Instance.RestartRun((int)WeakType.Speed);
            }
            CSingleton<GameManager>.Instance.OnScarecrowBtnClick();
        });
    }
}
