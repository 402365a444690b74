/*
 * Lists every vegetable seed for planting. VegSeedPage builds one VegSeedItem per VegConfig,
 * sorted by Order, and reuses the items it has already created each time it opens. Each item shows
 * its lock state from playData.vegDic; a click on an unlocked seed goes to GameManager.PlantSeed,
 * and a click on a locked one opens LockTipPage. ChangeScro opens the page, scrolls to a given
 * vegetable and starts its highlight animation. Guide callbacks run once and are then cleared.
 */
using EasyExcelGenerated;
using System;
using UnityEngine;
using UnityEngine.UI;

public class VegSeedItem : MonoBehaviour
{
    public Button itemBtn;
    /// <summary> 解锁提示 </summary>
    public Button tipsBtn;
    /// <summary> 蔬菜名称 </summary>
    public Text name;
    /// <summary> 蔬菜图片 </summary>
    public Image icon;
    /// <summary> 金钟子数量 </summary>
    public Text money;
    /// <summary> 锁 </summary>
    public Image lockImage;
    /// <summary> 数据 </summary>
    public VegConfig config;
    /// <summary> 数据 </summary>
    private VegData data;

    public ParticleSystem par;
    public Animator ani;
    public GameObject ding;
    public Action guideCall;
    void Start()
    {
        tipsBtn.onClick.AddListener(OnTipsOpen);
    }
    public void StartAni()
    {
        ani.SetTrigger("start");
    }
    public void AniDeal()
    {
        par.Play();
    }
    /// <summary> 初始化界面 </summary>
    public void Init(VegConfig config)
    {
        // Listeners are cleared first so re-initialising a reused item does not stack handlers.
        itemBtn.onClick.RemoveAllListeners();
        this.config = config;
        name.text = config.Name;
        money.text = $"{config.PlantCost}";
        icon.sprite = CSingleton<AtlasManager>.Instance.GetSprite(AtlasType.Veg, config.VegIcon_img);
        data = MainPlayManager.playData.vegDic[config.Id];
        tipsBtn.gameObject.SetActive(true);
        // A locked seed shows a black icon, hides the tip button and sends the whole item click to
        // the unlock tip.
        if (data.isLock)
        {
            lockImage.gameObject.SetActive(true);
            icon.color = Color.black;
            tipsBtn.gameObject.SetActive(false);
            itemBtn.onClick.AddListener(OnTipsOpen);

        }
        else
        {
            lockImage.gameObject.SetActive(false);
            icon.color = Color.white;
            itemBtn.onClick.AddListener(OnItemBtnClick);
        }

        ding.SetActive(CSingleton<RunLightCtro>.Instance.HasDing(config.Id));
    }
    /// <summary> 选择种子 </summary>
    private void OnItemBtnClick()
    {
        // The guide step advances only if the player can afford the seed; otherwise the callback
        // is kept and the weak guide moves to step 2. Planting is requested in both cases.
        if (guideCall != null)
        {
            VegConfig v = CSingleton<StaticData>.Instance.GetInfo<VegConfig>(data.vegId);
            if (MainPlayManager.playData.coin >= v.PlantCost)
            {
                guideCall();
                guideCall = null;
            }
            else
            {
                MonoSingleton<UIGuidePanel>.Instance.weakStep = 2;
            }
        }
        CSingleton<GameManager>.Instance.PlantSeed(data);
        MonoSingleton<UIGuidePanel>.Instance.TopBtDeal();
        if (!GuideCtro.guideData.isGuided)
        {
            // In the unfinished guide the queued guide callback runs one second after the pick.
            MonoSingleton<TimerSystem>.Instance.AddTimeTask(() =>
            {
                MonoSingleton<UIGuidePanel>.Instance.RunCallBack();
            },1);
        }
    }
    /// <summary> 解锁提示 </summary>
    private void OnTipsOpen()
    {
        // The guide callback fires here only while the current weak step is Share.
        if (MonoSingleton<UIGuidePanel>.Instance.curWeak == WeakType.Share && guideCall != null)
        {
            guideCall();
            guideCall = null;
        }
        UIManager.Instance.GetBase<LockTipPage>().InitData(data);
    }

}

public class VegSeedPage : UIBase
{
    /// <summary> 关闭 </summary>
    public Button closeBtn;
    //Content的Rect
    public Transform contentTran;
    public VegSeedItem itemPrefab;
    //content下面滑动的RectTransform
    public RectTransform cont;
    //配置表
    private System.Collections.Generic.List<VegConfig> configs = new System.Collections.Generic.List<VegConfig>();
    public System.Collections.Generic.List<VegSeedItem> itemList = new System.Collections.Generic.List<VegSeedItem>();
    public bool isOpen;
    public VegSeedItem selectItem;
    private void Start()
    {
        closeBtn.onClick.AddListener(Hide);
    }
    /// <summary> 打开界面 </summary>
    public override void Show()
    {
        // The isOpen guard keeps a repeated Show, for example from ChangeScro, from re-parenting
        // and rebuilding; Hide puts mainOrder back.
        if (isOpen) return;

        RunLightCtro.mainOrder.transform.SetParent(bg.transform);
        isOpen = true;
        base.Show();
        // Configs are loaded and sorted by Order only on first open.
        if (configs.Count == 0)
        {
            configs = CSingleton<StaticData>.Instance.GetInfoList<VegConfig>();

            configs.Sort((v1, v2) => { return v1.Order.CompareTo(v2.Order); });
        }
        for (int i = 0; i < configs.Count; i++)
        {
            // An item is instantiated only when index i does not exist yet, so earlier instances
            // are reused.
            if (itemList.Count - 1 < i)
            {
                itemList.Add(Instantiate(itemPrefab, contentTran));
            }
            itemList[i].Init(configs[i]);
        }
    }
    public void UpdateUI()
    {
        for (int i = 0; i < configs.Count; i++)
        {
            if (itemList.Count - 1 < i)
            {
                itemList.Add(Instantiate(itemPrefab, contentTran));
            }
            itemList[i].Init(configs[i]);
        }
    }
    public void ChangeScro(string vegId)
    {
        Show();
        for (int i = 0; i < itemList.Count; i++)
        {
            if (itemList[i].config.Id == vegId)
            {
                selectItem = itemList[i];
                // The scroll waits one frame so the item's position is read after layout; break
                // below keeps i fixed at the found index for this closure.
                MonoSingleton<TimerSystem>.Instance.AddFrameTask(() =>
                {
                    // Offset is |y + 261| capped at 1698, and the first three items need no
                    // scroll; an item at y -800 gives 539.
                    float offsetY = Mathf.Abs(itemList[i].transform.GetRectTransform().anchoredPosition.y + 261);
                    if (offsetY > 1698) offsetY = 1698;
                    if (i < 3) offsetY = 0;
                    cont.anchoredPosition = new Vector2(0, offsetY);


                }, 1);
                MonoSingleton<TimerSystem>.Instance.AddTimeTask(() =>
                {
                    selectItem.StartAni();
                }, 0.1f);
                break;
            }

        }
        // The guide advances whether or not the vegetable was found.
        MonoSingleton<UIGuidePanel>.Instance.GoNextGuide();
    }

    public void ForGuide()
    {

    }

    public override void Hide()
    {
        base.Hide();
        isOpen = false;
        RunLightCtro.mainOrder.transform.SetParent(UIManager.Instance.GetBase<MainPage>().topBox);
    }
}
