/*
 * Shows the full order page with a row per crop, the number of finished orders and the spin
 * counter of runLight. GoInPage stores an optional callback and shows the page. Half a second
 * later, OrderEventDeal runs that callback once, refreshes the rows and flies a particle to the
 * spin button before updating the counter. Without a callback the counter updates at once.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OrderPage : UIBase
{
    public Text numTF;
    public List<OrderDetailScript> orderList;
    EasyExcelGenerated.OrderConfig config;
    public RunLightScript runLight;
    public Button closeBt;
    public Button addBt;
    public Animator ordAni;
    public ParticleSystem par;
    public Transform old;
    public System.Action call;
    public string guideVegId;
    // Start is called before the first frame update
    void Start()
    {
        closeBt.onClick.AddListener(() =>
        {
            // Clearing call here means a timer still pending from Show finds nothing to run.
            call = null;
            ordAni.Play("ord", 0, 0);
            // Updating with zero time applies the rewound state before the animator is disabled,
            // so the next Show starts from the first frame.
            ordAni.Update(0);
            ordAni.enabled = false;
            Hide();
            Util.Singleton<AdControl>.Instance.ShowPicDeal("dddzp_half");
        });

        addBt.onClick.AddListener(() => {
            // Advances the order without checking the collected counts.
            RunLightCtro.runLight.order++;
            CSingleton<RunLightCtro>.Instance.ResetData();
            RunLightCtro.Save();
            SetNum();
        });
    }

    public override void Show()
    {
        base.Show();
        Util.Singleton<AdControl>.Instance.UMTimesSave("dddzp_show", "");
        SetNum();
        ordAni.enabled = true;
        if (call != null)
        {
            MonoSingleton<TimerSystem>.Instance.AddTimeTask(() => {
                ordAni.SetTrigger("start");
                OrderEventDeal();
            }, 0.5f, 1, false, PETimeUnity.Second);
        }
        else
        {
            runLight.UpdTime(true);
        }
    }

    public void GoInPage(System.Action c)
    {
        call = c;
        Show();
    }

    public void OrderEventDeal()
    {
        if (call != null)
        {
            // call is cleared after running, so a second OrderEventDeal does nothing. SetNum
            // follows because the callback changes the order.
            call();
            call = null;
            SetNum();
            par.gameObject.SetActive(true);
            par.transform.DOMove(runLight.startBt.transform.position, 1f).OnComplete(() =>
            {
                par.gameObject.SetActive(false);
                par.transform.position = old.position;
                runLight.UpdTime(true);

            });
        }
    }

    public void SetNum()
    {
        config = CSingleton<StaticData>.Instance.GetInfo<EasyExcelGenerated.OrderConfig>(RunLightCtro.runLight.order);
        if (config == null)
        {
            var cs = CSingleton<StaticData>.Instance.GetInfoList<EasyExcelGenerated.OrderConfig>();
            config = cs[cs.Count - 1];
        }

        // Only the rows of this order's crops show; an earlier order may have used more.
        for (int i = 0; i < orderList.Count; i++)
        {
            orderList[i].gameObject.SetActive(i < config.VegId.Length);
        }
        for (int i = 0; i < config.VegId.Length; i++)
        {
            orderList[i].Init(config.VegId[i], config.VegNum[i]);
        }
        // Shows finished orders: order 4 displays 3.
        numTF.text = (RunLightCtro.runLight.order - 1)+"";
    }
}
