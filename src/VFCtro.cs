/*
 * Switches between the vegetable view and the other view. ShowMian fades the vegetable canvas
 * group, changes its sort order and toggles the vegetable objects, then nudges the guide. ShowShui
 * reveals shuiji only while the vegetable view is open.
 */
using System.Collections.Generic;
using UnityEngine;

public class VFCtro : MonoSingleton<VFCtro>
{
    public Transform vegBox;
    public GameObject vegMask;
    public CanvasGroup vegG;
    public GameObject vegTop;

    public List<GameObject> vegList;
    public bool isVegPage;
    public GameObject shuiji;
    public void ShowMian(bool isVeg = true)
    {
        // Repeated calls in the current state do nothing. isVegPage starts false, so an initial
        // ShowMian(false) has no effect.
        if (isVegPage==isVeg)
        {
            return;
        }
        vegG.alpha = isVeg ? 1 : 0;
        vegG.blocksRaycasts = isVeg;
        if (!isVeg)
        {
            vegBox.GetComponent<Canvas>().sortingOrder = -2;
            for (int i = 0; i < vegList.Count; i++)
            {
                vegList[i].SetActive(false);
            }
            shuiji.SetActive(false);
            EventSystem.Broadcast(EventID.EVENT_STEALESCAPE);
        }
        else
        {
            vegBox.GetComponent<Canvas>().sortingOrder = 2;
            for (int i = 0; i < vegList.Count; i++)
            {
                vegList[i].SetActive(true);
            }
            // shuiji appears only when the Canal equipment is unlocked.
            shuiji.SetActive(!MainPlayManager.playData.equipDic[EquipType.Canal].isLock);
        }
        isVegPage = isVeg;
        // The guide checks read the updated isVegPage. Leaving the vegetable view during an
        // unfinished Steal guide advances the guide to step 1.
        if (UIGuidePanel.Instance.curWeak==WeakType.Steal&&!GuideCtro.guideData.guideSteal)
        {
            if (!isVegPage)
            {
                UIGuidePanel.Instance.weakStep = 1;
                UIGuidePanel.Instance.GoNextGuide();
            }
        }else if (UIGuidePanel.Instance.curWeak != WeakType.Steal && GuideCtro.guideData.isGuided)
        {
            UIGuidePanel.Instance.RunWeakCall(UIGuidePanel.Instance.curWeak);
        }
    }
    public void ShowShui()
    {
        if (isVegPage)
        {
            shuiji.SetActive(true);
        }
    }
}
