/*
 * Shows the current order on the main screen and tells when it is complete. InitData picks the
 * order row from RunLightCtro.runLight.order and fills one OrderItemScript per crop. CheckGet then
 * compares the counts in runLight.vegDic with the targets and sets toGet. Clicking getBt opens
 * OrderPage, passing a callback that advances the order only when toGet is set. Each
 * MainOrderRefresh broadcast reruns InitData.
 */
using BayatGames.SaveGamePro;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainOrder : MonoBehaviour
{
    public List<OrderItemScript> orderList;
    public Button getBt;
    public GameObject red;
    bool toGet;
    public bool isGet;
    EasyExcelGenerated.OrderConfig config;

    private void Awake()
    {
        if (isGet)
        {
            RunLightCtro.mainOrder = this;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        getBt.onClick.AddListener(() =>
        {
            // The completion steps run later from OrderPage's callback, about half a second after
            // the page shows.
            if (toGet)
            {
                UIManager.Instance.GetBase<OrderPage>().GoInPage(() =>
                {
                    RunLightCtro.runLight.order++;
                    Util.Singleton<AdControl>.Instance.UMTimesSave("order_arrive", (RunLightCtro.runLight.order - 1).ToString());
                    // ResetData must follow the increment, since it rebuilds vegDic with zero
                    // counts for the new order's crops.
                    CSingleton<RunLightCtro>.Instance.ResetData();
                    RunLightCtro.Save();
                    InitData();
                    CSingleton<DayTaskAchiCtro>.Instance.AddDayTaskSave(DayTaskAndAchiType.PromotedCount, 1);
                });
            }
            else
            {
                UIManager.Instance.GetBase<OrderPage>().GoInPage(null);
            }
            UIManager.Instance.Show<OrderPage>();
            if (!GuideCtro.guideData.isGuided)
            {
                MonoSingleton<UIGuidePanel>.Instance.TopBtDeal();
            }
        });

        EventSystem.Register(EventEnum.MainOrderRefresh, InitData);
    }

    private void OnDestroy()
    {
        EventSystem.Cancel(EventEnum.MainOrderRefresh, InitData);
    }

    public void InitData(object o = null)
    {
        config = CSingleton<StaticData>.Instance.GetInfo<EasyExcelGenerated.OrderConfig>(RunLightCtro.runLight.order);
        // Past the table's end the last row repeats, and orderList needs a row for each crop of
        // the order.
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
        CheckGet();
    }

    /// <summary>
    /// Needs config from InitData. Every crop must meet its target: targets 3 and 2 with counts 3
    /// and 1 leave toGet false.
    /// </summary>
    public void CheckGet(object o = null)
    {
        bool isok = true;
        for (int i = 0; i < config.VegId.Length; i++)
        {
            if (RunLightCtro.runLight.vegDic[config.VegId[i]] < config.VegNum[i])
            {
                isok = false;
            }
        }
        red.SetActive(isok);
        toGet = isok;
    }
}
