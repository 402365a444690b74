using DG.Tweening;
using EasyExcelGenerated;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class DanMuScript : MonoSingleton<DanMuScript>
{
    public List<RectTransform> posList;
    private int ind = 0;
    TipsConfig config;
    private float halfScreenWidth;
    public float speed;
    // Start is called before the first frame update
    void Start()
    {
        // Half the screen width in pixels, used as the right-hand start x and as part of the
        // left-hand end x.
        halfScreenWidth = Screen.width / 2;
    }
    public void SendDanMu(DMType t, FoodData vd = null, float m = 0)
    {
        // Steal and Buy read vd.foodId, so vd must be non-null for those types.
        config = CSingleton<StaticData>.Instance.GetInfo<TipsConfig>((int)t);

        GameObject item = MonoSingleton<ObjectPool>.Instance.Spawn("DanMuItem", "DM/", transform);
        string s;
        if (t == DMType.Steal)
        {
            FoodConfig f = CSingleton<StaticData>.Instance.GetInfo<FoodConfig>(vd.foodId);
            // For Steal the content format takes the food name as {0} and m as {1}.
            s = string.Format(config.Content, f.Name, m);
        }
        else if (t == DMType.Buy)
        {
            FoodConfig f = CSingleton<StaticData>.Instance.GetInfo<FoodConfig>(vd.foodId);
            s = string.Format(config.Content, f.Name);
        }
        else
        {
            s = config.Content;
        }
        item.GetComponent<DanMuItemScript>().ChangeTip(s);
        RectTransform rect = item.GetComponent<RectTransform>();
        rect.anchoredPosition = new Vector2(halfScreenWidth, posList[ind].anchoredPosition.y);
        // Ends one full item width beyond the left edge so the text is fully off screen before it
        // is unspawned.
        float end = -(halfScreenWidth + GetPreferredSize(item).x);
        // Duration scales with screen width over 720, so speed is the time for a 720-wide screen,
        // e.g. 1440 wide with speed 8 takes 16 s.
        rect.DOAnchorPos(new Vector2(end, rect.anchoredPosition.y), Screen.width / 720f * speed).SetEase(Ease.Linear).OnComplete(() =>
        {
            MonoSingleton<ObjectPool>.Instance.Unspawn(item);
        });
        // Lanes are used in turn and wrap, so posList must not be empty.
        ind++;
        if (ind == posList.Count)
        {
            ind = 0;
        }
    }
    public Vector2 GetPreferredSize(GameObject obj)
    {
        // Forces the layout to rebuild so the new text's size is measured this frame, not last
        // frame's.
        LayoutRebuilder.ForceRebuildLayoutImmediate(obj.GetComponent<RectTransform>());
        // Get the minimum, and then the preferred sizes along each degree of freedom, by calling the HandleSelfFittingAlongAxis method.
        return new Vector2(HandleSelfFittingAlongAxis(0, obj), HandleSelfFittingAlongAxis(1, obj));
    }
    /// <summary>
    /// Requires a ContentSizeFitter on obj; Unconstrained falls through to the preferred size.
    /// </summary>
    private float HandleSelfFittingAlongAxis(int axis, GameObject obj)
    {
        // Internal utility method called by the GetPreferredSize method. Determine the preferred size along the provided axis (0 = horizontal, 1 = vertical)
        ContentSizeFitter.FitMode fitting = (axis == 0 ? obj.GetComponent<ContentSizeFitter>().horizontalFit : obj.GetComponent<ContentSizeFitter>().verticalFit);
        if (fitting == ContentSizeFitter.FitMode.MinSize)
        {
            // If the it is set to use the minimum size along the passed in axis, get the min size with the utility function from LayoutUtility.
            return LayoutUtility.GetMinSize(obj.GetComponent<RectTransform>(), axis);
        }
        else
        {
            // If the it is set to use the preferred size along the passed in axis, get the preferred size with the untility function from LayoutUtility.
            return LayoutUtility.GetPreferredSize(obj.GetComponent<RectTransform>(), axis);
        }
    }
}
