/*
 * Detail popup for one customer. InitData looks up the customer config and loads its Spine
 * skeleton. It then switches between a locked view (black silhouette and required star count) and
 * an unlocked view whose button either claims the gold reward or just closes. It fills a grid with
 * the customer's food entries before showing itself. Claiming marks the reward in the saved player
 * data and broadcasts so the customer list refreshes.
 */
using Spine;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using EasyExcelGenerated;



public class CustomerDatailPage : UIBase
{
    public Button closeBtn;
    public SkeletonGraphic mainImg;
    public Text nameText;
    public Transform gridTran;

    public GameObject prizeGO;
    public Button prizeBtn;
    public Text btnText;

    public Text prizeText;

    public GameObject lockGO;
    public Text lockCountText;

    public GameObject foodPrefab;
    CustomerData data;
    CustomerConfig config;

    void Start()
    {
        closeBtn.onClick.AddListener(OnClose);
    }

    public void InitData(CustomerData data)
    {
        this.data = data;
        // The page is reused, so listeners are cleared first; otherwise each InitData would stack
        // another click handler.
        prizeBtn.onClick.RemoveAllListeners();
        config = StaticData.Instance.GetInfo<CustomerConfig>(data.customerId);
        ChangeDataAsset(config.Icon);

        if (data.isLock)
        {
            mainImg.color = Color.black;
            nameText.text = "???";
            prizeGO.SetActive(false);
            lockGO.SetActive(true);
            lockCountText.text = $"{config.Star}";
        }
        else
        {
            mainImg.color = Color.white;
            nameText.text = config.Name;
            lockGO.SetActive(false);
            // prizeState true means the gold was already claimed, so the button only closes the
            // page and the reward row stays hidden.
            if (data.prizeState)
            {
                prizeBtn.onClick.AddListener(OnShareClick);
                prizeText.text = $"";
                prizeGO.SetActive(false);
            }
            else
            {
                prizeBtn.onClick.AddListener(OnGetPrizeClick);
                prizeText.text = $"+{config.GetGold}";
                prizeGO.SetActive(true);
            }
        }

        // Every row is hidden first so a customer with fewer foods than the previous one leaves no
        // stale rows.
        for (int i = 0; i < gridTran.childCount; i++)
        {
            gridTran.GetChild(i).gameObject.SetActive(false);
        }
        for (int i = 0; i < config.Foods.Length; i++)
        {
            // An empty entry ends the food list; entries after it are ignored.
            if (config.Foods[i] == "") break;
            // A row is instantiated only when index i has no child yet, e.g. 2 children and i = 2,
            // so GetChild(i) below finds one.
            if (gridTran.childCount - 1 < i)
            {
                Instantiate(foodPrefab, gridTran);
            }
            Transform tran = gridTran.GetChild(i);
            tran.gameObject.SetActive(true);
            tran.Find("Name").GetComponent<Text>().text = StaticData.Instance.GetInfo<FoodConfig>(config.Foods[i]).Name;
            var icon = tran.Find("Icon").GetComponent<Image>();
            string iconStr = StaticData.Instance.GetInfo<FoodConfig>(config.Foods[i]).FoodIcon;
            icon.sprite = AtlasManager.Instance.GetSprite(AtlasType.Food, iconStr);
        }

        Show();
    }

    private void OnGetPrizeClick()
    {

        MainPlayManager.playData.customerDic[data.customerId].prizeState = true;
        MainPlayManager.Instance.AddRew(new RewData(RewType.Gold, config.GetGold));
        EventSystem.Broadcast(Const.ChangeCusListPage);
        Hide();
        AudioManager.Instance.Play("Receive_Reward");
    }
    private void OnShareClick()
    {
        OnClose();
    }


    /// <summary>
    /// Loads the skeleton from Resources under Peo/ and reinitializes the graphic; returns false
    /// and keeps the current skeleton when none is found.
    /// </summary>
    bool ChangeDataAsset(string assetName)
    {
        SkeletonDataAsset skeletonDataAsset = Resources.Load<SkeletonDataAsset>("Peo/" + assetName);
        if (skeletonDataAsset != null)
        {
            mainImg.skeletonDataAsset = skeletonDataAsset;
            mainImg.Initialize(true);
            mainImg.initialSkinName = "default";
            return true;
        }
        return false;
    }

    void OnClose()
    {
        AudioManager.Instance.BtClick();
        Hide();
    }

    
}
