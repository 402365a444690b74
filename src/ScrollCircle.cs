/*
 * ScrollRect used as a round joystick: while dragging, the content is held within a circle whose
 * radius is half this object's width, and each position is sent to ContentPostionCanage listeners.
 * Ending a drag or a pointer exit restores the parent's start position and reports (0, 0).
 * movementType acts as state: Unrestricted while dragging, Elastic afterwards, and Clamped after
 * Stop until ResetType.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ScrollCircle : ScrollRect
{

    public delegate void OnContentPostionCanageEvent(Vector2 value);

    public event OnContentPostionCanageEvent ContentPostionCanage;   //事件

    protected float mRadius;    //半径


    private Vector2 contentPostion;

    public Vector2 ContentPostion
    {
        get
        {
            return contentPostion;
        }

        set
        {
            contentPostion = value;
        }
    }

    Vector3 pos;
    /// <summary>
    /// 初始化
    /// </summary>
    protected override void Start()
    {
        base.Start();
        //获得content的Rect，并取宽度为圆的直径
        mRadius = (transform as RectTransform).sizeDelta.x * 0.5f;

        // The parent's world position at start, put back by OnPointerExit.
        pos = transform.parent.GetComponent<RectTransform>().position;
    }

    /// <summary>
    /// 拖拽
    /// </summary>
    /// <param name="eventData"></param>
    public override void OnDrag(PointerEventData eventData)
    {
        base.OnDrag(eventData);
        ContentPostion = content.anchoredPosition;
        if (ContentPostion.magnitude > mRadius)
        {
            // The clamp keeps direction: with radius 100, (120, 160), of length 200, becomes (60,
            // 80).
            ContentPostion = ContentPostion.normalized * mRadius;
            //滚动的区域最远为半径圆的区域
            SetContentAnchoredPosition(ContentPostion);
        }
        if (ContentPostionCanage != null)
        {
            ContentPostionCanage(ContentPostion);
        }
    }

    public override void OnBeginDrag(PointerEventData eventData)
    {
        // Set before the base call so the ScrollRect imposes no bounds while dragging; the circle
        // clamp in OnDrag is the only limit.
        movementType = ScrollRect.MovementType.Unrestricted;
        base.OnBeginDrag(eventData);
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
        base.OnEndDrag(eventData);
        // After Stop the mode is Clamped, so ending a drag skips the reset and the zero report.
        if (movementType != MovementType.Clamped)
        {
            OnPointerExit();
            movementType = ScrollRect.MovementType.Elastic;//拖拽结束使轮盘恢复
            if (ContentPostionCanage != null)
            {
                ContentPostionCanage(new Vector2(0, 0));
            }
        }
    }

    public void OnPointerExit()
    {
        transform.parent.GetComponent<RectTransform>().position = pos;
        if (ContentPostionCanage != null)
        {
            ContentPostionCanage(new Vector2(0, 0));
        }
    }

    public void Stop()
    {
        if (ContentPostionCanage != null)
        {
            ContentPostionCanage(new Vector2(0, 0));
        }
        OnPointerExit();
        movementType = ScrollRect.MovementType.Clamped;
        SetContentAnchoredPosition(new Vector2(0, 0));
    }

    public void ResetType()
    {
        movementType = ScrollRect.MovementType.Elastic;
        elasticity = 0;

    }

 
}
