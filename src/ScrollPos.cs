/*
 * Relays drag events from this object to scrollCircle, dropping all of them while isTrace is set.
 * A press runs DownAction once and sets isPointer until release, which Update detects by polling a
 * touch or the left mouse button before calling scrollCircle.OnPointerExit. Close and Open toggle
 * raycast blocking on the CanvasGroup added in Awake, so they need Awake to have run.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ScrollPos : MonoBehaviour, IPointerDownHandler,
     IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public Image move;
    public ScrollCircle scrollCircle;
    bool isPointer = false;
    [SerializeField] public int count = 1;

    private bool isTrace;
    CanvasGroup group;
    public Action DownAction;
    public void Awake()
    {
        group = gameObject.AddComponent<CanvasGroup>();
    }

    public void Close()
    {
        if (group.blocksRaycasts)
            group.blocksRaycasts = false;
    }
    public void Open()
    {
        if (!group.blocksRaycasts)
            group.blocksRaycasts = true;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (isTrace) return;
        scrollCircle.OnBeginDrag(eventData);
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (isTrace) return;
        scrollCircle.OnDrag(eventData);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (isTrace) return;
        scrollCircle.OnEndDrag(eventData);
        // Ending a drag also ends the press, so the next press runs DownAction again.
        isPointer = false;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (isPointer || isTrace) return;
        DownAction?.Invoke();
        isPointer = true;
    }

    public void SetIsTrace(bool value)
    {
        isTrace = value;
    }

    void Update()
    {
        if (isPointer)
        {
            // With count 2 only the second touch is watched, and only while two touches exist; the
            // mouse is checked only when there are no touches.
            if (Input.touchCount >= count)
            {
                // count picks which touch is watched for release: 1 is the first touch.
                if (Input.GetTouch(count - 1).phase == TouchPhase.Ended || Input.GetTouch(count - 1).phase == TouchPhase.Canceled)
                {
                    scrollCircle.OnPointerExit();
                    isPointer = false;
                }
            }
            else if (Input.touchCount == 0)
            {
                if (Input.GetMouseButtonUp(0))
                {
                    scrollCircle.OnPointerExit();
                    isPointer = false;
                }
            }
        }
    }
}
