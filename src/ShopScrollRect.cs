/*
 * Snaps a horizontal ScrollRect to pages: when a drag ends, the nearest entry of pageArray becomes
 * the target, and Update eases toward it whenever no drag is in progress.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ShopScrollRect : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{

    public ScrollRect scrollRect;

    public int currPage;//当前页面

    public float[] pageArray;

    public Toggle[] toggleArray;

    [SerializeField, Range(1, 10)] public float smoothing = 4;//平滑度

    float targetHorizontalPosition = 0;//最终结果

    bool isDraging = false;

    public System.Action<int> changeAction;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (!isDraging)
        {
            // Each frame closes a fraction deltaTime × smoothing of the gap, e.g. smoothing 4 at
            // 60 fps closes about 7%; before any drag the target is 0.
            scrollRect.horizontalNormalizedPosition = 
                Mathf.Lerp(scrollRect.horizontalNormalizedPosition, 
                targetHorizontalPosition, Time.deltaTime * smoothing);
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        isDraging = true;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        isDraging = false;

        float posX = scrollRect.horizontalNormalizedPosition;
        int index = 0;
        // pageArray must not be empty, and the strict < keeps the lower index on ties. Pages 0,
        // 0.5 and 1 at position 0.7 pick 0.5.
        float offset = Mathf.Abs(pageArray[index] - posX);
        for (int i = 1; i < pageArray.Length; i++)
        {
            float distance = Mathf.Abs(pageArray[i] - posX);
            if (distance < offset)
            {
                index = i;
                offset = distance;
            }
        }

        targetHorizontalPosition = pageArray[index];
        changeAction?.Invoke(index);
        // toggleArray may be shorter than pageArray.
        if (index < toggleArray.Length)
            toggleArray[index].isOn = true;
        currPage = index;
        //设置当前坐标，更新按钮状态


    }
}
