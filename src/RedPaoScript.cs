/*
 * Moves a floating bubble button. A looping DOTween sweeps it horizontally between the x positions
 * of the zx and ys anchors, 8 seconds per sweep, while Update bounces it vertically between their
 * y values by jian each frame. A click opens an Air packet on RedPage. When isClear is set, the
 * packet's callback lowers RedPaoCtro's count and returns the bubble to the pool.
 */
using DG.Tweening;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class RedPaoScript : MonoBehaviour
{
    public Button buBt;
    private RectTransform ys, zx;
    private RectTransform t;
    public float jian;
    private Tween twe;
    public bool o;
    public bool isClear = true;

    private void Awake()
    {
        buBt.onClick.AddListener(BuBtClick);
    }

    private void toRig()
    {
        twe = t.DOMoveX(zx.position.x, 8).SetEase(Ease.Linear).OnComplete(() => { toLef(); });
    }

    private void toLef()
    {
        twe = t.DOMoveX(ys.position.x, 8).SetEase(Ease.Linear).OnComplete(() => { toRig(); });
    }

    private void BuBtClick()
    {
        UIManager.Instance.GetBase<RedPage>().AirOpenRed(RedIn.Air, delegate
        {
            if (isClear)
            {
                HideBul();
            }
        });
    }

    public void ShowBul(Vector2 pos, RectTransform lys, RectTransform lzx)
    {
        ys = lys;
        zx = lzx;

        t = buBt.transform.GetRectTransform();
        t.anchoredPosition = pos;
        o = true;
        // The first leg's time is scaled by the starting offset across the span: a bubble starting
        // halfway takes 0.5 * 8 = 4 seconds.
        twe = t.DOMoveX(zx.position.x, (pos.x - zx.anchoredPosition.x) / (ys.anchoredPosition.x - zx.anchoredPosition.x) * 8).SetEase(Ease.Linear).OnComplete(() => { toLef(); });
    }

    public void HideBul()
    {
        o = false;
        if (twe != null)
        {
            twe.Kill();
            twe = null;
        }
        MonoSingleton<RedPaoCtro>.Instance.redNum--;
        MonoSingleton<ObjectPool>.Instance.Unspawn(gameObject);
    }

    private void Update()
    {
        if (o)
        {
            if (t.anchoredPosition.y >= ys.anchoredPosition.y || t.anchoredPosition.y <= zx.anchoredPosition.y)
            {
                jian = -jian;
            }
            t.anchoredPosition += new Vector2(0, jian);
        }

    }
}
