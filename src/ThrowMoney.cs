/*
 * Throws pooled coin effects out from a source position, then spawns a pooled MoneyBtn over that
 * position and hands it the effects and the amount. Each effect gets a random throw direction
 * inside a square of side range, centred on zero. The three entry points differ in the prefabs
 * they spawn and the flags they pass to InitBtn: customer payouts are auto-collected after 1.2 s,
 * guide payouts wait for a tap, and flow payouts are collected right away. The guided customer
 * path also rolls a red-packet chance and shows it through RedPaoCtro.
 */
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Plugins.Core.PathCore;
using GameAnalyticsSDK;
using PEUtil;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 抛钱,动画部分用dotween实现
/// </summary>
public class ThrowMoney : MonoSingleton<ThrowMoney>
{
    public Button btnPrefab;

    /// <summary>
    /// 钱的初始范围
    /// </summary>
    public float range = 20f;

    /// <summary>
    /// Upward offset of the spawned button from the source, in the parent's local units.
    /// </summary>
    public float endOffset = 30f;

    /// <summary>
    /// Holds the transform of the button most recently spawned by the non-guided customer path.
    /// </summary>
    public Transform monBox;

    /// <summary>
    /// Customer位置抛钱,播放完一波之后生成一个钱按钮触发收集音效,并取得相应钱
    /// </summary>
    /// <param name="money"></param>
    public void CreateMoneyEffect(Customer customer, float money, int count = 2)
    {
        if (GuideCtro.guideData.isGuided)
        {
            List<MoneyEffect> list = new List<MoneyEffect>();
            for (int i = 0; i < count; i++)
            {
                MoneyEffect eff = ObjectPool.Instance.Spawn("MoneyEffect", "UI/", par: MonoSingleton<VFCtro>.Instance.vegBox)
                    .GetComponent<MoneyEffect>();
                float x = Random.Range(-1.0f, 1.0f);
                float y = Random.Range(-1.0f, 1.0f);
                // x and y are in [-1, 1], so with range 20 each component of the direction is in
                // [-10, 10].
                Vector2 pos = new Vector2(x * range / 2f, y * range / 2f);
                eff.BeginThrowMoney(customer.transform.position, pos, RewType.Gold);

                list.Add(eff);
            }

            var per = CSingleton<StaticData>.Instance.GetGlobal("CUSRED_PRO");
            // This stays null, so the button gets no red packet and its red countdown never
            // starts; the red packet is shown on its own.
            MoneyEffect red = null;
            // The first config value is compared with a random draw up to the second, so a larger
            // first value relative to the second passes more often.
            if (per[0] >= Random.Range(0, per[1]))
            {
                //触发红包，特殊信息+（计算偏移量上）
                MonoSingleton<RedPaoCtro>.Instance.ShowRed(customer.transform.GetRectTransform().anchoredPosition);
            }

            MoneyBtn mbtn = ObjectPool.Instance.Spawn("MoneyBtn", "UI/", par: MonoSingleton<VFCtro>.Instance.vegBox)
                .GetComponent<MoneyBtn>();
            // The default isFood is true, so the coins are auto-collected 1.2 s later unless
            // tapped first.
            mbtn.InitBtn(money, list, red);

            mbtn.transform.position = customer.transform.position;
            // The world position is set first and the offset then added locally, so the button
            // sits endOffset above the customer in its parent's space.
            mbtn.transform.localPosition += new Vector3(0, endOffset, 0);
        }
        else
        {
            List<MoneyEffect> list = new List<MoneyEffect>();
            for (int i = 0; i < count; i++)
            {
                MoneyEffect eff = ObjectPool.Instance.Spawn("MoneyEffect", "UI/", par: MonoSingleton<VFCtro>.Instance.vegBox)
                    .GetComponent<MoneyEffect>();
                float x = Random.Range(-1.0f, 1.0f);
                float y = Random.Range(-1.0f, 1.0f);
                Vector2 pos = new Vector2(x * range / 2f, y * range / 2f);
                eff.BeginThrowMoney(customer.transform.position, pos, RewType.Gold);

                list.Add(eff);
            }

            MoneyBtn btn = ObjectPool.Instance.Spawn("MoneyBtn", "UI/", par: MonoSingleton<VFCtro>.Instance.vegBox)
                .GetComponent<MoneyBtn>();
            btn.InitBtn(money, list);

            btn.transform.position = customer.transform.position;
            btn.transform.localPosition += new Vector3(0, endOffset, 0);
            monBox = btn.transform;
        }
    }

    /// <summary>
    /// 创建出钱按钮，不需要任何效果反馈直接到ui上播放抖动动画
    /// </summary>
    /// <param name="t">buton的位置</param>
    /// <param name="money"></param>
    /// <param name="count"></param>
    /// <returns></returns>
    public RectTransform CreateMoneyForGuide(Transform t, float money, int count = 2, Transform par = null)
    {
        List<MoneyEffect> list = new List<MoneyEffect>();
        for (int i = 0; i < count; i++)
        {
            MoneyEffect eff = ObjectPool.Instance.Spawn("MoneyEffectGuide", "UI/", par: par).GetComponent<MoneyEffect>();
            float x = Random.Range(-1.0f, 1.0f);
            float y = Random.Range(-1.0f, 1.0f);
            Vector2 pos = new Vector2(x * range / 2f, y * range / 2f);
            eff.BeginThrowMoney(t.position, pos, RewType.Gold);

            list.Add(eff);
        }

        MoneyBtn btn = ObjectPool.Instance.Spawn("MoneyBtnFlow", "UI/", par: par).GetComponent<MoneyBtn>();
        // With isGuide true no auto-collect timer is added, so the money is collected only by a
        // tap.
        btn.InitBtn(money, list, null, false, true);
        //前引导才能点击
        btn.btn.GetComponent<Image>().raycastTarget = true;
        btn.transform.position = t.position;
        btn.transform.localPosition += new Vector3(0, endOffset, 0);
        // Grows the hit area by 50 units on each axis; the caller receives the button's
        // RectTransform.
        btn.transform.GetRectTransform().sizeDelta += new Vector2(50, 50);
        return btn.transform.GetRectTransform();
    }

    /// <summary>
    /// 创建出钱按钮，不需要任何效果反馈直接到ui上播放抖动动画
    /// </summary>
    /// <param name="t">buton的位置</param>
    /// <param name="money"></param>
    /// <param name="count"></param>
    /// <returns></returns>
    public RectTransform CreateMoneyForFlow(Transform t, float money, int count = 2, Transform par = null)
    {
        List<MoneyEffect> list = new List<MoneyEffect>();
        for (int i = 0; i < count; i++)
        {
            MoneyEffect eff = ObjectPool.Instance.Spawn("MoneyEffectFlow", "UI/", par: par).GetComponent<MoneyEffect>();
            float x = Random.Range(-1.0f, 1.0f);
            float y = Random.Range(-1.0f, 1.0f);
            Vector2 pos = new Vector2(x * range / 2f, y * range / 2f);
            eff.BeginThrowMoney(t.position, pos, RewType.Gold);

            list.Add(eff);
        }

        MoneyBtn btn = ObjectPool.Instance.Spawn("MoneyBtnFlow", "UI/", par: par).GetComponent<MoneyBtn>();
        // With isFood and isGuide both false, the auto-collect is scheduled with no delay, flying
        // gold to the UI.
        btn.InitBtn(money, list, null, false, false);
        btn.transform.position = t.position;
        btn.transform.localPosition += new Vector3(0, endOffset, 0);
        btn.transform.GetRectTransform().sizeDelta += new Vector2(50, 50);
        return btn.transform.GetRectTransform();
    }
}
