/*
 * Fills one facility-type section with purchase rows from player data, reusing pooled rows, and
 * reports whether any row can be bought now.
 */
using EasyExcelGenerated;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EquipTab : MonoBehaviour
{
    public Text tabTF;
    public Transform equipList;

    List<EquipUiItem> itemList = new List<EquipUiItem>(); //装备列表
    public EquipType type;

    //初始化
    //型号     
    public bool Init(EquipType t)
    {
        bool isRed = false;
        type = t;
        List<EquipBaseData> datas = MainPlayManager.playData.equipBuyDic[type];
        // The header takes the type name from the first entry's config, so the list for this type
        // must not be empty.
        tabTF.text = StaticData.Instance.GetInfo<EasyExcelGenerated.EquipConfig>(datas[0].equipId).TypeName;
        for (int i = 0; i < datas.Count; i++)
        {
            if (itemList.Count-1 < i)
            {
                var menuObj = Resources.Load<EquipUiItem>("Prefabs/UI/EquipUiItem");
                var menu = Instantiate(menuObj, equipList);
                itemList.Add(menu);
            }
            if (itemList[i].InitData(datas[i]))
                isRed = true;
        }
        return isRed;
    }
}
