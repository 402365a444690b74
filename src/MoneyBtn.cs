/*
 * A pooled money button that collects the coin effects thrown for one payout. InitBtn takes the
 * amount, the effect list and an optional red-packet effect, registers the button in
 * GameManager.waitGetMon and, unless in guide mode, schedules an automatic collect. A tap or that
 * timer calls GetMoney, which flies gold to the UI, returns the effects to the pool and sets
 * listEffect to null. RedBackDeal then uses that null as the sign that the money has been taken
 * when it decides whether to pool the button once the red-packet time runs out.
 */
using System.Collections.Generic;
using DG.Tweening;
using GameAnalyticsSDK;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class MoneyBtn : MonoBehaviour
{
    /// <summary>
    /// 自己
    /// </summary>
    public Button btn;

    /// <summary>
    /// 钱
    /// </summary>
    private float money;

    /// <summary>
    /// Optional red-packet effect tied to this payout; while it is set, GetMoney keeps the button
    /// alive instead of pooling it.
    /// </summary>
    public MoneyEffect red;

    /// <summary>
    /// 持有的effect列表
    /// </summary>
    public List<MoneyEffect> listEffect;

    /// <summary>
    /// 获得金额文本
    /// </summary>
    public Text monTF;

    /// <summary>
    /// 用来计算是否能转换为红包
    /// </summary>
    private int redTime;

    /// <summary>
    /// Id of the pending auto-collect timer task, so that a tap can cancel it.
    /// </summary>
    private int getTimeId;

    /// <param name="isFood">1.飞到菜中心（中心提示，音效，数据变化动画）</param>
    public void InitBtn(float _money, List<MoneyEffect> _list, MoneyEffect r = null, bool isFood = true,
        bool isGuide = false)
    {
        // A null list returns before any state is set, so the button is neither registered nor
        // given a timer.
        if (_list == null)
        {
            return;
        }

        this.money = _money;
        this.listEffect = _list;
        this.red = r;
        monTF.gameObject.SetActive(false);
        // A tap on the button's previous use turned its raycast off.
        btn.GetComponent<Image>().raycastTarget = true;
        if (red != null)
        {
            redTime = 0;
            // Cancelling first keeps a reused pooled button from running two repeating countdowns.
            CancelInvoke("RedBackDeal");
            InvokeRepeating("RedBackDeal", 1, 1);
        }

        // Listeners pile up across InitBtn calls and are cleared in Unspawn, in RedBackDeal and in
        // GetMoney when there is no red packet.
        btn.onClick.AddListener(() =>
        {
            // Removing the pending timer stops the same money from being collected a second time
            // by the auto-collect.
            TimerSystem.Instance.DeleteTimeTask(getTimeId);
            GetMoney(isFood);
            btn.GetComponent<Image>().raycastTarget = false;
            UIGuidePanel.Instance.TopBtDeal();
        });
        GameManager.Instance.waitGetMon.Add(this);
        if (!isGuide)
        {
            // Runs once, 1.2 s later for food payouts and with no delay otherwise.
            getTimeId = TimerSystem.Instance.AddTimeTask(() => { GetMoney(isFood); }, isFood ? 1.2f : 0f, 1, false,
                PETimeUnity.Second);
        }
    }

    public void OnMoneyBtnClick()
    {
        AudioManager.Instance.BtClick();
        if (listEffect != null)
        {
            // money is a float, so 12.5 shows as "+12.5".
            monTF.text = "+" + money;
            monTF.gameObject.SetActive(true);
            TimerSystem.Instance.AddTimeTask(() => { monTF.gameObject.SetActive(false); }, 0.8f, 1, false,
                PETimeUnity.Second);
            for (int i = 0; i < listEffect.Count; i++)
            {
                listEffect[i].Unspawn();
            }

            FlowScript.mThis.OneGold(GetComponent<RectTransform>().anchoredPosition, new RewData(RewType.Gold, money),
                3, 0.3f);
        }

        Unspawn();
        UIGuidePanel.Instance.TopBtDeal();
    }

    public void Unspawn()
    {
        btn.onClick.RemoveAllListeners();
        money = 0;
        listEffect = null;
        // The pool return waits 0.8 s, as long as the "+money" text stays visible.
        TimerSystem.Instance.AddTimeTask(() => { ObjectPool.Instance.Unspawn(gameObject); }, 0.8f, 1, false,
            PETimeUnity.Second);

        if (red != null)
        {
            red.Unspawn();
            red = null;
            // Dropping the red packet here also asks RedPage to show the food red packet.
            UIManager.Instance.GetBase<RedPage>().ShowRed(RedIn.Food);
        }

        if (GameManager.Instance.waitGetMon.Contains(this))
        {
            GameManager.Instance.waitGetMon.Remove(this);
        }
    }

    public void GetMoney(bool isFood)
    {
        if (isFood)
        {
            FlowScript.mThis.OneGoldFood(GetComponent<RectTransform>().anchoredPosition,
                new RewData(RewType.Gold, money), 3, 0.3f);
        }
        else
        {
            FlowScript.mThis.GloadGold(transform, new RewData(RewType.Gold, money), 3, 0.3f);
        }

        for (int i = 0; i < listEffect.Count; i++)
        {
            listEffect[i].Unspawn();
        }

        listEffect = null;
        // Without a red packet the button finishes here; with one it stays pooled-out so
        // RedBackDeal can later remove it.
        if (red == null)
        {
            btn.onClick.RemoveAllListeners();
            monTF.text = "+" + money;
            monTF.gameObject.SetActive(true);
            TimerSystem.Instance.AddTimeTask(() =>
            {
                monTF.gameObject.SetActive(false);
                ObjectPool.Instance.Unspawn(gameObject);
            }, 0.8f, 1, false,
                PETimeUnity.Second);
            // Cleared after the text is built, so the label keeps the collected amount.
            money = 0;
        }
        else
        {
            monTF.text = "+" + money;
            monTF.gameObject.SetActive(true);
            TimerSystem.Instance.AddTimeTask(() =>
            {
                monTF.gameObject.SetActive(false);
            }, 0.8f, 1, false, PETimeUnity.Second);
            money = 0;
        }

        if (GameManager.Instance.waitGetMon.Contains(this))
        {
            GameManager.Instance.waitGetMon.Remove(this);
        }
    }

    public void RedBackDeal()
    {
        redTime++;
        // Called once per second from 1 s after InitBtn, so redTime counts seconds: a threshold of
        // 5 is reached on the fifth call, about 5 s in.
        if (redTime >= StaticData.Instance.GetGlobal("FOODRED_TIME")[0])
        {
            if (red != null)
            {
                red.Unspawn();
                red = null;
            }

            // A null list means GetMoney already ran and kept the button only for the red packet,
            // so it can go back to the pool now.
            if (listEffect == null)
            {
                btn.onClick.RemoveAllListeners();
                ObjectPool.Instance.Unspawn(gameObject);
            }

            CancelInvoke("RedBackDeal");
        }
    }
}
