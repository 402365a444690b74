/*
 * Draws one streak reward tier and passes its claim button press to a callback that the page sets.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClockInItem : MonoBehaviour
{
    //连续打卡8天
    public Text titleText;
    public Image proImage;
    public Text proText;
    public Text countText;
    public GameObject doingFlag;
    public Button getBtn;

    System.Action callback;

    public void Start()
    {
        getBtn.onClick.AddListener(OnClickGet);
    }

    /// <summary>
    /// 第几天
    /// </summary>
    public void SetData(int day, int progress, int reward, bool inProgress = false)
    {
        // The label caps progress at day but the fill does not; progress 9 with day 7 shows 7/7
        // and a fillAmount of 9/7, which Image clamps to 1.
        countText.text = reward + "";
        titleText.text = string.Format("连续打卡{0}天", day);
        proText.text = string.Format("{0}/{1}", progress > day ? day : progress, day);
        proImage.fillAmount = (progress * 1.0f) / day;

        doingFlag.SetActive(inProgress);

        // Dropping the callback here means SetOnClickEvent must follow SetData to arm the button
        // again.
        callback = null;
    }

    public void SetOnClickEvent(System.Action callback)
    {
        this.callback = callback;
        if (this.callback == null)
        {
            getBtn.interactable = false;
        }
        else
        {
            getBtn.interactable = true;
        }
    }

    private void OnClickGet()
    {
        AudioManager.Instance.BtClick();
        callback?.Invoke();
    }
}
