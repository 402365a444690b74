using DG.Tweening;
using UnityEngine;

/// <summary>
/// A pointer that bobs by offset while the main task can be claimed, and goes back to its place
/// when it cannot.
/// </summary>
public class ItemMoveScript : MonoBehaviour
{
    private readonly Vector3 offset = new Vector3(0, 20, 0);
    private const float time = 0.5f;
    private Vector3 startPos;
    private Tween tween;

    void Awake()
    {
        startPos = transform.localPosition;
    }

    public void StartMove()
    {
        if (tween != null) return;
        tween = transform.DOLocalMove(startPos + offset, time).SetLoops(-1, LoopType.Yoyo);
    }

    public void ReturnBack()
    {
        if (tween != null)
        {
            tween.Kill();
            tween = null;
        }
        transform.localPosition = startPos;
    }
}
