/*
 * Spawns pooled RedPao UI objects under this transform, passing the position and both
 * RectTransforms, while the public count stays below a configured cap.
 */
using UnityEngine;
using DG.Tweening;

public class RedPaoCtro : MonoSingleton<RedPaoCtro>
{
    public RectTransform ys;
    public RectTransform zx;
    public int redNum = 0;

    /// <summary>
    /// 上红点
    /// </summary>
    public void ShowRed(Vector2 vct)
    {
        // Only the first entry of the PAORED_MAX global is used; once redNum reaches it, calls do
        // nothing.
        if (redNum < CSingleton<StaticData>.Instance.GetGlobal("PAORED_MAX")[0])
        {
            MonoSingleton<ObjectPool>.Instance.Spawn("RedPao", "UI/", transform).GetComponent<RedPaoScript>().ShowBul(vct, ys, zx);
            redNum++;
        }
    }
}
