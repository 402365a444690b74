/*
 * Draws a desk and its two stools from an equipment record, greying all three sprites while the
 * desk is locked. The lock button opens the unlock tip for the first buy entry of this equipment
 * type.
 */
using DG.Tweening;
using EasyExcelGenerated;
using UnityEngine;
using UnityEngine.UI;

public class DeskItemScript : EquipBase
{
    public EquipBaseData data;
    public Button lockBt;
    public Image pic;

    public SpriteRenderer lD;
    public SpriteRenderer rD;

    public RectTransform sitL;
    public RectTransform sitR;
    private void Start()
    {
        lockBt.onClick.AddListener(DealLock);
    }

    public void DealLock()
    {
        AudioManager.Instance.BtClick();
        UIManager.Instance.GetBase<LockTipPage>().InitData(MainPlayManager.playData.equipBuyDic[data.equipType][0]);
    }

    public void SetDir(GridItem l, DeskDir d)
    {

    }

    public void Init(EquipBaseData d)
    {
        data = d;
        isLock = data.isLock;
        // An id of 0 skips the lookup; a locked desk takes the first config listed for its type
        // instead.
        if(d.equipId != 0)
        equipConfig = StaticData.Instance.GetInfo<EquipConfig>(d.equipId);
        lockBt.gameObject.SetActive(isLock);
        if(isLock)
        {
            equipConfig = StaticData.Instance.equipTypeDic[(int)data.equipType][0];
        }    

        pic.sprite = AtlasManager.Instance.GetSprite(AtlasType.Equip, equipConfig.DetailIcon);
        // Stool sprites use the desk icon name with a _stool suffix.
        lD.sprite = AtlasManager.Instance.GetSprite(AtlasType.Equip, equipConfig.DetailIcon + "_stool");
        rD.sprite = AtlasManager.Instance.GetSprite(AtlasType.Equip, equipConfig.DetailIcon + "_stool");
        StateDeal();
    }

    public void StateDeal()
    {
        if (isLock)
        {
            // Locked pieces are tinted to 60% grey; StateDeal can be called again after isLock
            // changes.
            pic.color = new Color(0.6f, 0.6f, 0.6f);
            lD.color = new Color(0.6f, 0.6f, 0.6f);
            rD.color = new Color(0.6f, 0.6f, 0.6f);
        }
        else
        {
            pic.color = new Color(1f, 1f, 1f);
            lD.color = new Color(1f, 1f, 1f);
            rD.color = new Color(1f, 1f, 1f);
        }
    }

    
}
