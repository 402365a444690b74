/*
 * Plays reward-collection animations in the UI. Each call spawns pooled reward items at a start
 * point, bursts them to a random nearby offset, flies them to the target rect for the reward's
 * type, then plays a sound and returns them to the pool. Separately, after monvet + 1 seconds, it
 * credits the reward through MainPlayManager and briefly flashes "+num%" in that type's text.
 * GloadGold first converts a transform's position into this object's space through the shared temp
 * rect, then hands off to OneGold.
 */
using DG.Tweening;
using EasyExcelGenerated;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FlowScript : MonoBehaviour
{
    public List<RectTransform> endRectList;
    public List<Text> textList;
    /// <summary>
    /// Assigned in Awake, so it refers to the most recently awakened instance.
    /// </summary>
    public static FlowScript mThis;
    public RectTransform temp;
    public Transform box;
    private void Awake()
    {
        mThis = this;
    }
    /// <summary>
    /// Copies t's anchored position and size into temp under t's parent, so temp occupies the same
    /// rect as t.
    /// </summary>
    public void GetTranRect(Transform t)
    {
        temp.SetParent(t.parent);
        temp.anchoredPosition = t.GetRectTransform().anchoredPosition;
        temp.sizeDelta = t.GetRectTransform().sizeDelta;
    }

    //金币收集
    public void GloadGold(Transform t, RewData d, int itemNum = 3, float monvet = 0.3f, VegConfig veg = null)
    {
        // Waits one frame before reparenting; the anchored position passed to OneGold is then read
        // in this object's space. temp is shared, so t is copied into it only then, when no other
        // call can overwrite it before it is read.
        MonoSingleton<TimerSystem>.Instance.AddFrameTask(() =>
        {
            GetTranRect(t);
            // Transform.SetParent keeps the world position by default, so this re-expresses temp's
            // anchoredPosition relative to this object.
            temp.SetParent(transform);
            OneGold(temp.anchoredPosition, d, itemNum, monvet, veg);
        }, 1, 1);
    }
    public void OneGold(Vector2 starPos, RewData d, int itemNum = 3, float monvet = 0.3f, VegConfig veg = null)
    {
        // If itemNum is zero or less, no items spawn, but the timed task below still credits the
        // reward.
        for (int i = 0; i < itemNum; i++)
        {
            GameObject rewItem = MonoSingleton<ObjectPool>.Instance.Spawn("RewItem", "UI/", transform);
            RewItem rItem = rewItem.GetComponent<RewItem>();
            RectTransform rec = rewItem.GetComponent<RectTransform>();
            // A previous use ended with a fade to 0.9 alpha, so a reused pooled item needs its
            // color reset.
            rItem.icon.color = Color.white;
            rItem.InitData(d, veg);
            rec.anchoredPosition = starPos;
            // Each item first bursts by RangeTwo's offset and only then starts its flight in the
            // completion callback.
            rec.DOAnchorPos(RangeTwo() + starPos, monvet).SetEase(Ease.OutBack).OnComplete(() =>
            {
                // endRectList is indexed by the reward type's int value, so it needs an entry for
                // each type used. DOMove targets a world position because the target may sit under
                // another parent.
                rec.DOMove(endRectList[(int)d.type].position, 1f + UnityEngine.Random.Range(0, 0.3f)).SetEase(Ease.InBack)
                .OnComplete(() =>
                {
                    // This fade acts as a short 0.2-second pause before the sound plays and the
                    // item returns to the pool.
                    rItem.icon.DOFade(0.9f, 0.2f).OnComplete(() =>
                    {
                        CSingleton<AudioManager>.Instance.Play("Collect");
                        MonoSingleton<ObjectPool>.Instance.Unspawn(rewItem);
                    });
                });
            });
        }
        // Crediting runs on its own timer and does not wait for the items. With monvet 0.3, the
        // reward is added at 1.3 s, while items arrive between 1.3 and 1.6 s and are unspawned by
        // 1.8 s.
        MonoSingleton<TimerSystem>.Instance.AddTimeTask(() =>
        {
            CSingleton<MainPlayManager>.Instance.AddRew(d);
            Text t = textList[(int)d.type];
            if (t != null)
            {
                // For example, num 5 shows "+5%". The text fades in over 0.3 s, then out over 0.1
                // s, and is cleared at the end.
                t.text = "+" + d.num + "%";
                t.DOFade(1, 0.3f).OnComplete(() =>
                {
                    t.DOFade(0, 0.1f).OnComplete(() =>
                    {
                        t.text = "";
                    });
                });
            }
        }, monvet + 1f);
    }
    //金币收集
    public void OneGoldFood(Vector2 starPos, RewData d, int itemNum = 3, float monvet = 0.3f)
    {
        for (int i = 0; i < itemNum; i++)
        {
            // Same flow as OneGold, but it uses the "RewItemFood" prefab parented under box and
            // passes no VegConfig to InitData.
            GameObject rewItem = MonoSingleton<ObjectPool>.Instance.Spawn("RewItemFood", "UI/", box);
            RewItem rItem = rewItem.GetComponent<RewItem>();
            RectTransform rec = rewItem.GetComponent<RectTransform>();
            rItem.icon.color = Color.white;
            rItem.InitData(d);
            rec.anchoredPosition = starPos;
            rec.DOAnchorPos(RangeTwo() + starPos, monvet).SetEase(Ease.OutBack).OnComplete(() =>
            {
                rec.DOMove(endRectList[(int)d.type].position, 1f + UnityEngine.Random.Range(0, 0.3f)).SetEase(Ease.InBack)
                .OnComplete(() =>
                {
                    rItem.icon.DOFade(0.9f, 0.2f).OnComplete(() =>
                    {
                        CSingleton<AudioManager>.Instance.Play("Collect");
                        MonoSingleton<ObjectPool>.Instance.Unspawn(rewItem);
                    });
                });
            });
        }
        MonoSingleton<TimerSystem>.Instance.AddTimeTask(() =>
        {
            CSingleton<MainPlayManager>.Instance.AddRew(d);
            Text t = textList[(int)d.type];
            if (t != null)
            {
                t.text = "+" + d.num + "%";
                t.DOFade(1, 0.3f).OnComplete(() =>
                {
                    t.DOFade(0, 0.1f).OnComplete(() =>
                    {
                        t.text = "";
                    });
                });
            }
        }, monvet + 1f);
    }
    /// <summary>
    /// Gives a horizontal offset between -80 and 80 and a vertical offset between 0 and -80.
    /// </summary>
    public Vector2 RangeTwo()
    {
        return new Vector2 { x = UnityEngine.Random.Range(-80, 80), y = UnityEngine.Random.Range(0, -80) };
    }
}
