/*
 * Lets a UI element follow the pointer during a drag while keeping the grab offset. For example,
 * with the element at (100,50) and the pointer at (90,40), the offset is (10,10). When the pointer
 * then reaches (120,60), the element moves to (130,70).
 */
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Image = UnityEngine.UI.Image;

[RequireComponent(typeof(RectTransform))]
public class UGUIDrag : MonoBehaviour, IBeginDragHandler,IDragHandler,IEndDragHandler
{
    Vector3 offset = Vector3.zero;
    private bool isDrag;
    public void OnBeginDrag(PointerEventData eventData)
    {
        // With isDrag false, the shared method records the offset instead of moving the element.
        isDrag = false;
        SetDragObjPostion(eventData);
    }

    public void OnDrag(PointerEventData eventData)
    {
        isDrag = true;
        SetDragObjPostion(eventData);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // Reuses isDrag from the last event. After any OnDrag call it moves the element; otherwise
        // it only records the offset again.
        SetDragObjPostion(eventData);
    }

    private void SetDragObjPostion(PointerEventData eventData)
    {
        RectTransform rt = GetComponent<RectTransform>();
        // Maps the screen point onto the element's plane. If that mapping fails, neither the
        // position nor the offset changes.
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(rt, eventData.position, eventData.pressEventCamera, out Vector3 position))
        {
            if (isDrag)
            {
                rt.position = position + offset;
            }
            else
            {
                offset = rt.position - position;
            }
        }
    }
}
