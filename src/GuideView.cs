/*
 * Drives a guide overlay that darkens the screen except for a cut-out rectangle and puts a
 * flashing frame around it. Each SetTarget variant stores the rect and then calls SetPos and
 * SetSize, differing only in how it turns the target's position into overlay coordinates. The
 * stored rect also drives the raycast filter, so the overlay blocks pointer hits everywhere except
 * inside the target.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;



public class GuideView : MonoBehaviour, ICanvasRaycastFilter
{
    public Image im;
    public RectTransform rect;
    public Image flash;

    public void Awake()
    {
        im = GetComponent<Image>();
        // Fades the frame to transparent and back every 0.5 seconds, looping forever.
        flash.DOColor(new Color(1, 1, 1, 0), 0.5f).SetLoops(-1, LoopType.Yoyo);
    }

    public void SetPos(Vector2 center)
    {
        im.material.SetVector("_Center", center);
        flash.transform.localPosition = new Vector2(center.x, center.y);
    }

    public void SetSize(Vector2 size)
    {
        // Snaps the cut-out to full screen size, then shrinks it to half the target size, so
        // 200x100 becomes (100, 50). SetUpdate(true) keeps it animating while timeScale is 0. The
        // frame is 34 larger each way, giving 234x134.
        im.material.SetVector("_RectangleSize", new Vector4(Screen.width, Screen.height, 0, 0));
        im.material.DOVector(new Vector4(size.x / 2f, (size.y ) / 2f, 0, 0), "_RectangleSize", 0.5f).SetUpdate(true);

        flash.rectTransform.sizeDelta = new Vector2(size.x + 34, size.y + 34);
    }

    public void SetTargetRect(RectTransform rect)
    {
        this.rect = rect;
        Debug.Log(rect.transform.position);
        SetPos(UIRoot.WorldToUGUI(rect.transform.position,true));
        SetSize(rect.sizeDelta);
    }

    private void Update()
    {
    }

    public void SetTargetRectWorld(RectTransform rect)
    {
        this.rect = rect;
        Vector3 rootOffset = UIRoot.WorldToUGUI(MonoSingleton<UIRoot>.Instance.transform.position);
        // Adds UIRoot's converted position, scaled by CameraAuto.uiOffsetScale, to the rect's
        // local position.
        SetPos(rect.transform.localPosition + rootOffset * CameraAuto.uiOffsetScale);
        SetSize(rect.sizeDelta);
    }
    public void SetTargetRectLeftUp(RectTransform rect)
    {
        this.rect = rect;
        // Shifts the centre down by half the rect height, so a height of 80 moves it 40 lower.
        SetPos(UIRoot.WorldToUGUI(rect.transform.position,true) - new Vector2(0, rect.rect.height / 2));
        SetSize(rect.sizeDelta);
    }

    /// <summary>
    /// 射线投射过滤器
    /// </summary>
    /// <param name="sp"></param>
    /// <param name="eventCamera"></param>
    /// <returns></returns>
    public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
    {
        // With no target set, the whole overlay catches every pointer hit.
        if (null == rect)
        {
            return true;
        }
        return !RectTransformUtility.RectangleContainsScreenPoint(rect, sp, eventCamera);
    }
}
