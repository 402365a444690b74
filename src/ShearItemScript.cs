/*
 * Drives one row of the cash red-envelope list: Init binds a ShearData record and its
 * ShearRedConfig row, ChangeView picks the row's button from progress and claim state, and
 * MoveItem slides it in. Claiming writes the flag and balance into MainPlayManager.playData and
 * saves. It then broadcasts ShearRedUpdateView so ShearRedPage re-sorts and rebinds every row, and
 * later animates the page's bar from the old balance.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 菜品红包
/// </summary>
public class ShearItemScript : MonoBehaviour
{
    public Image iconImg;
    public Text nameTF, numTF, proTF;
    public Button getBt, goBt;
    public GameObject getMask;
    public RectTransform item;
    EasyExcelGenerated.ShearRedConfig config;
    public ShearData data;

    void Start()
    {
        getBt.onClick.AddListener(() =>
        {
            AudioManager.Instance.BtClick();
            // Marks the claim on the shearDic entry keyed by config.Id, so ChangeView and getOrder
            // treat the record as claimed after the rebind.
            MainPlayManager.playData.shearDic[config.Id].isGet = true;
            Util.Singleton<AdControl>.Instance.UMParsSave("xjfh_task_get", config.Id + "");
            // config.Pro is the chance of a payout. At 1 every claim pays, and at 0 or below none
            // do. The bar counts up from the balance before the claim.
            int start = MainPlayManager.playData.shareRed;
            if (Random.Range(0f, 1f) <= config.Pro)
            {
                MainPlayManager.playData.shareRed += config.Rew;
            }
            else
            {
                TipScript.mThis.ShowTipTwo("本次未获得现金奖励,再接再厉哦	!");
            }
            MainPlayManager.SavePlayData();
 
                FlowScript.mThis.GloadGold(getBt.transform, new RewData(RewType.Share, 0), 3, 0.3f);
            
            // The page handles this with UpdateView(false), which re-sorts and rebinds rows
            // without sliding them, so this row may then show another record.
            EventSystem.Broadcast(AType.ShearRedUpdateView);
            // After 1.3 seconds the bar counts up from start, which was read before Rew was added,
            // to the new balance.
            MonoSingleton<TimerSystem>.Instance.AddTimeTask(() => 
            {
                UIManager.Instance.GetBase<ShearRedPage>().ChangePro(start);
            }, 1.3f, 1, false, PETimeUnity.Second);
        });
        goBt.onClick.AddListener(() =>
        {
            AudioManager.Instance.BtClick();
            // Sets the Share guide hint to step 0 and hands the page this row's vegetable id
            // before closing it.
            MonoSingleton<UIGuidePanel>.Instance.curWeak = WeakType.Share;
            MonoSingleton<UIGuidePanel>.Instance.weakStep = 0;
            UIManager.Instance.GetBase<ShearRedPage>().guideVegId = config.VegId;
            UIManager.Instance.GetBase<ShearRedPage>().tuGide = false;
            UIManager.Instance.GetBase<ShearRedPage>().Hide();
        });
    }

    /// <summary>
    /// With isMove the row is parked one width to the left, so that a later MoveItem slides it back
    /// to zero.
    /// </summary>
    public void Init(ShearData d,bool isMove = true)
    {
        data = d;
        config = StaticData.Instance.GetInfo<EasyExcelGenerated.ShearRedConfig>(data.id);
        if (isMove)
        {
            item.anchoredPosition = new Vector2(-item.sizeDelta.x, 0);
        }
        ChangeView();
    }

    public void ChangeView()
    {
        EasyExcelGenerated.VegConfig vgf = StaticData.Instance.GetInfo<EasyExcelGenerated.VegConfig>(config.VegId);
        iconImg.sprite = AtlasManager.Instance.GetSprite(AtlasType.Veg, vgf.VegIcon_img);
        iconImg.SetNativeSize();
        nameTF.text = vgf.Name;
        numTF.text = "+" + config.Rew + "元";
        proTF.text = "进度:(" + data.num + "/" + config.PlantNum + ")";
        // Below PlantNum only go shows, reached and unclaimed shows get, and claimed shows only
        // the mask. Example: PlantNum 5, num 3 gives (3/5) with go.
        getMask.SetActive(false);
        if (data.num < config.PlantNum)
        {
            getBt.gameObject.SetActive(false);
            goBt.gameObject.SetActive(true);
        }
        else
        {
            if (data.isGet == false)
            {
                getBt.gameObject.SetActive(true);
                goBt.gameObject.SetActive(false);
                // Logged on every refresh while the row waits to be claimed, not just once.
                Util.Singleton<AdControl>.Instance.UMParsSave("xjfh_task_arrive", config.Id + "");
            }
            else
            {
                getMask.SetActive(true);
                getBt.gameObject.SetActive(false);
                goBt.gameObject.SetActive(false);
            }
        }
    }

    public void MoveItem()
    {
        item.DOAnchorPos(Vector2.zero, 0.3f).SetEase(Ease.OutCirc);
    }
}
