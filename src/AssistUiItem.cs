/*
 * Shows one assistant card. Init reads the assistant's static config and the upgrade rows for its
 * current and next level, then sets the lock, cost, work or rest icon and red point, and returns
 * whether the red point is on. Clicking the card opens LockTipPage with the same AssistData.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using EasyExcelGenerated;

public class AssistUiItem : MonoBehaviour {

    public Button clickBt;
    public SkeletonGraphic mainImg;
    public Text nameTF;
    public Image restImg;
    public Image workImg;

    public GameObject upCostGO;
    public Text upCostText;

    public GameObject lockGO;
    public GameObject redPoint;

    public AssistData data;
    AssistantConfig config;
    UpAssisConfig upConfig;
    UpAssisConfig nextUpConfig;

    /// <summary>
    /// Read from GameManager in Init. A short-employed assistant counts as working and never shows
    /// the lock or an upgrade red point.
    /// </summary>
    bool isShortEmploy;
    // Use this for initialization
    void Start () {
        CSingleton<AudioManager>.Instance.BtClick();
        clickBt.onClick.AddListener(DealClick);
	}
    public void DealClick() {
        CSingleton<AudioManager>.Instance.BtClick();
           
        UIManager.Instance.GetBase<LockTipPage>().InitData(data);
    }
    public bool Init(AssistData d) {
        bool isRed = false;
        data = d;
        config = CSingleton<StaticData>.Instance.GetInfo<AssistantConfig>(data.id);
        // Upgrade rows are keyed "<assistant Id>_<level>". Id 3 at level 2 reads "3_2" here and
        // "3_3" for the next level, and a null next row marks the top level.
        upConfig = CSingleton<StaticData>.Instance.GetInfo<UpAssisConfig>(config.Id + "_" + data.level);
        nextUpConfig= CSingleton<StaticData>.Instance.GetInfo<UpAssisConfig>(config.Id + "_" + (data.level+1));
        ChangeDataAsset(config.UiImg);
        nameTF.text = config.Name;
        isShortEmploy = CSingleton<GameManager>.Instance.assistShortEmploy[data.id];
        // Locked assistants show a black silhouette with no cost or state icon, and the red point
        // is on.
        if (data.isLock&&!isShortEmploy)
        {
            lockGO.SetActive(true);
            mainImg.color = Color.black;
            upCostGO.SetActive(false);
            workImg.gameObject.SetActive(false);
            restImg.gameObject.SetActive(false);
            isRed = true;
            redPoint.SetActive(true);
        }else
        {

            lockGO.SetActive(false);
            mainImg.color = Color.white;
            upCostGO.SetActive(true);
            upCostText.text = ""+upConfig.UpCostMon;
            redPoint.SetActive(false);
            // The upgrade red point needs coin at least equal to the current row's UpCostMon, e.g.
            // 500 coin against a cost of 500 lights it.
            if (MainPlayManager.playData.coin>=upConfig.UpCostMon&&!isShortEmploy)
            {
                isRed = true;
                redPoint.SetActive(true);
            }
            if (isShortEmploy||data.workState)
            {
                workImg.gameObject.SetActive(true);
                restImg.gameObject.SetActive(false);
            }else
            {
                workImg.gameObject.SetActive(false);
                restImg.gameObject.SetActive(true);
            }
            // At the top level there is nothing to upgrade, so the red point set above is cleared
            // again.
            if (nextUpConfig==null)
            {
                lockGO.SetActive(false);
                isRed = false;
                redPoint.SetActive(false);
            }
        }
        return isRed;
    }
    private bool ChangeDataAsset(string assetName)
    {
        // If no asset exists under Resources/Assist, the previous skeleton stays on screen; Init
        // ignores the returned flag.
        SkeletonDataAsset skeletonDataAsset = Resources.Load<SkeletonDataAsset>("Assist/" + assetName);
        if (skeletonDataAsset != null) //我們先檢查新的圖有沒有存在，如果有再把舊的sprite換掉
        {
            mainImg.skeletonDataAsset = skeletonDataAsset; //把圖轉成spine格式
            mainImg.Initialize(true); //重新初始化
            mainImg.initialSkinName = "default";
            return true; //動畫檔有抓到回傳true
        }
        return false; //動畫檔沒抓到回傳false
    }
}
