using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 抛出的钱,沿贝塞尔曲线飞行
/// </summary>
public class MoneyEffect : MonoBehaviour
{
    public RewType type;

    public Image curImg;

    /// <summary>
    /// 起点向上的偏移
    /// </summary>
    public float startOffset = 100f;

    /// <summary>
    /// 终点向上的偏移
    /// </summary>
    public float endOffset = 30f;

    /// <summary>
    /// 控制点最小的向上偏移
    /// </summary>
    public float minP1OffsetY = 20f;

    /// <summary>
    /// 路径点数量
    /// </summary>
    public int bezierCount = 50;

    public void BeginThrowMoney(Vector3 customer, Vector3 flyDir, RewType rew = RewType.Gold)
    {
        curImg.sprite = Resources.Load<Sprite>("UI/" + (rew == RewType.Gold ? "icon_jinqian" : "icon_hongbao"));
        curImg.SetNativeSize();
        transform.position = customer;
        // End height is taken before the start is raised, so it sits endOffset above the customer,
        // not above the raised start.
        float endY = transform.localPosition.y + endOffset;
        transform.localPosition += new Vector3(0, startOffset, 0);
        Vector3 middle = transform.localPosition + new Vector3(flyDir.x, Mathf.Max(minP1OffsetY, flyDir.y), 0);
        // With default offsets the scale factor is (100 - 30) / 20 = 3.5, so the end lies 3.5
        // times flyDir.x beyond the control point.
        Vector3 end = new Vector3(middle.x + flyDir.x * ((startOffset - endOffset) / minP1OffsetY), endY + flyDir.y, 0);
        Vector3[] path = GetPath(transform.localPosition, middle, end, bezierCount);
        // The 1 s path runs through the sampled points, the last of them the end point.
        transform.DOLocalPath(path, 1f, PathType.Linear, PathMode.Full3D, 10);
    }

    public void Unspawn()
    {
        ObjectPool.Instance.Unspawn(gameObject);
    }

    /// <summary>
    /// 取得二次贝塞尔曲线上的点
    /// </summary>
    public Vector3[] GetPath(Vector3 start, Vector3 middle, Vector3 end, int count)
    {
        // count must be positive; 0 throws DivideByZeroException in the decimal division.
        float step = (float) (decimal.One / count);
        // count + 1 points, so the last one is the end point (t = 1).
        Vector3[] path = new Vector3[count + 1];
        for (int i = 0; i <= count; i++)
        {
            path[i] = BezierCurve(start, middle, end, i * step);
        }

        return path;
    }

    public Vector3 BezierCurve(Vector3 P0, Vector3 P1, Vector3 P2, float t)
    {
        float a = (1f - t) * (1f - t);
        float b = (1f - t) * t;
        float c = t * t;
        // Quadratic Bezier: (1-t)²P0 + 2(1-t)tP1 + t²P2; at t = 0.5 it is 0.25P0 + 0.5P1 + 0.25P2.
        return P0 * a + 2f * b * P1 + c * P2;
    }
}
