/*
 * One card in the customer list. Init binds a config and loads its skeleton. UpdateUI reads the
 * saved CustomerData for that id and shows a black silhouette when locked, or a red dot while the
 * reward is unclaimed. A click opens the detail page with that data.
 */
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using EasyExcelGenerated;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;


public class CustomerItem : MonoBehaviour
{
    public Button btn;
    public SkeletonGraphic mainImg;

    public Image bgImage;
    public GameObject red;
    CustomerConfig config;
    CustomerData data;
    void Start()
    {
        btn.onClick.AddListener(OnOpenDetailPage);
    }

    public void Init(CustomerConfig config)
    {
        this.config = config;
        ChangeDataAsset(config.Icon);
        UpdateUI();
    }
    public void UpdateUI()
    {
        // Data is re-read from playData on each refresh, and the click handler passes whatever was
        // read last.
        data = MainPlayManager.playData.customerDic[config.Id];
        if(data.isLock)
        {
            mainImg.color = Color.black;
            // Returning here leaves the red dot in whatever state it already had.
            return;
        }
        mainImg.color = Color.white;
        if (!data.prizeState)
        {
            red.SetActive(true);
        }
        else
        {
            red.SetActive(false);
        }
    }
    void OnOpenDetailPage()
    {
        AudioManager.Instance.BtClick();
        UIManager.Instance.GetBase<CustomerDatailPage>().InitData(data);
    }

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
}
