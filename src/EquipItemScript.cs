/*
 * Placed equipment in the scene. Init draws it from its equipment record: it clears the images
 * while locked, and otherwise loads the icon plus per-type extras (gate open frame, fence door,
 * scarecrow marker, sprite copy, house offsets), optionally playing unlock particles. A click
 * routes by type to the house food list, the gate view, the warehouse or the scarecrow action. The
 * gate also tracks customers passing through its trigger and shows the open sprite while any are
 * inside.
 */
using DG.Tweening;
using EasyExcelGenerated;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Windows;

public class EquipItemScript : EquipBase
{
    public Button equipImg;

    public EquipBaseData data;
    public bool isSprite;
    public SpriteRenderer sprite;

    public Image fenceDoor;

    public ParticleSystem jiesuo;

    public GameObject quanti;

    private void Awake()
    {
        equipImg.onClick.AddListener(EquipClick);
    }

    /// <summary>
    /// The house, canal, fence, cash and table cases play no click sound; the scarecrow plays one
    /// only after the guide is done.
    /// </summary>
    public void EquipClick()
    {
        switch (equipType)
        {
            case EquipType.House:
                UIManager.Instance.GetBase<EquipPage>().ShowFood();
                break;
            case EquipType.Gate:
                AudioManager.Instance.BtClick();
                Debug.Log("点击了门口");
                VFCtro.Instance.ShowMian(true);
                // TopBtDeal runs here only while the guide is unfinished, but unconditionally in
                // the warehouse case below.
                if (!GuideCtro.guideData.isGuided)
                {
                    UIGuidePanel.Instance.TopBtDeal();
                }
                break;
            case EquipType.Warehouse:
                AudioManager.Instance.BtClick();
                Debug.Log("点击了仓库");
                
                UIManager.Instance.Show<WarehoursePage>();
                UIGuidePanel.Instance.TopBtDeal();
                if (!GuideCtro.guideData.isGuided)
                {
                    // While the guide is unfinished, opening the warehouse also spawns one normal
                    // customer.
                    CustomerManager.Instance.CreateCustomer(CustomerType.Normal);
                }
                break;
            case EquipType.Canal:
                Debug.Log("点击了水渠");
                break;
            case EquipType.Fence:
                Debug.Log("点击了栅栏");
                break;
            case EquipType.Peo:
                // The scarecrow does nothing until the guide is finished.
                if (GuideCtro.guideData.isGuided)
                {
                    AudioManager.Instance.BtClick();
                    Debug.Log("点击了稻草人");
                    if (GuideCtro.guideData.isGuided)
                    {
                        UIGuidePanel.Instance.RunWeakCall(WeakType.Speed);
                        UIGuidePanel.Instance.RestartRun((int)WeakType.Speed);
                    }
                    CSingleton<GameManager>.Instance.OnScarecrowBtnClick();
                }
                break;
            case EquipType.Cash:
                break;
            case EquipType.Table1:
                break;
        }
    }

    public void Init(EquipBaseData d,bool usePar = false)
    {
        data = d;
        isLock = data.isLock;
        // An id of 0 skips the lookup and keeps the current equipConfig.
        if (d.equipId != 0)
            equipConfig = StaticData.Instance.GetInfo<EquipConfig>(d.equipId);
        if(isLock)
        {
            // Locked equipment is hidden by clearing the sprite and shrinking the button image to
            // zero size.
            equipImg.GetComponent<Image>().sprite = null;
            equipImg.GetComponent<RectTransform>().sizeDelta = Vector2.zero;
            if(isSprite)
            {
                sprite.sprite = null;
            }
            if(equipType == EquipType.Fence)
            {
                fenceDoor.sprite = null;
            }
        }
        else
        {
            // With usePar the unlock particles play, and for the canal the water effect is shown
            // too.
            if(usePar)
            {
                jiesuo.Play();
                if(equipType == EquipType.Canal)
                {
                    VFCtro.Instance.ShowShui();
                }
                
            }

            equipImg.GetComponent<Image>().sprite = AtlasManager.Instance.GetSprite(AtlasType.Equip, equipConfig.DetailIcon);
            // isClose starts true, so the open frame is used here only while a customer is inside
            // the gate trigger.
            if (equipType == EquipType.Gate&&!isClose)
            {
                equipImg.GetComponent<Image>().sprite = AtlasManager.Instance.GetSprite(AtlasType.Equip, equipConfig.DetailIcon + "_open");

            }
            if(equipType == EquipType.Peo)
            {
                quanti.SetActive(true);
            }
            if (equipType == EquipType.Fence)
            {
                fenceDoor.sprite = AtlasManager.Instance.GetSprite(AtlasType.Equip, equipConfig.DetailIcon + "_door");
                fenceDoor.SetNativeSize();
                fenceDoor.gameObject.SetActive(true);
            }
            if (isSprite)
            {
                sprite.sprite = AtlasManager.Instance.GetSprite(AtlasType.Equip, equipConfig.DetailIcon);
            }
            // Wallpaper and floor keep their laid-out size: they return before SetNativeSize and
            // the house offsets.
            if(equipType == EquipType.Wallpaper||equipType == EquipType.Floor)
            {
                return;
            }
            equipImg.GetComponent<Image>().SetNativeSize();
            // House ids 1 to 4 each get a fixed anchored position, e.g. id 2 goes to (59, 121);
            // other ids keep their current position.
            if (equipType == EquipType.House)
            {
                if (equipConfig.Id == 1)
                {
                    equipImg.transform.GetRectTransform().anchoredPosition = new Vector2(94, 124);
                }
                if (equipConfig.Id == 2)
                {
                    equipImg.transform.GetRectTransform().anchoredPosition = new Vector2(59, 121);
                }
                if (equipConfig.Id == 3)
                {
                    equipImg.transform.GetRectTransform().anchoredPosition = new Vector2(93, 129);
                }
                if (equipConfig.Id == 4)
                {
                    equipImg.transform.GetRectTransform().anchoredPosition = new Vector2(127, 113);
                }
            }
        }
        
    }
    /// <summary>
    /// Customers inside the gate trigger; the gate closes when the last one leaves.
    /// </summary>
    List<Customer> cList = new List<Customer>();
    bool isClose = true;

    void OnTriggerEnter2D(Collider2D collision)
    {
        if(equipType == EquipType.Gate)
        {
            Customer customer = collision.GetComponent<Customer>();
            if (customer != null)
            {
                // Only customers whose canvas sorting order is 0 count.
                if (customer.GetComponent<Canvas>().sortingOrder == 0)
                {
                    cList.Add(customer);
                    equipImg.GetComponent<Image>().sprite = AtlasManager.Instance.GetSprite(AtlasType.Equip, equipConfig.DetailIcon + "_open");
                    equipImg.GetComponent<Image>().SetNativeSize();
                    isClose = false;
                }
                
            }
        }
        
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        Customer customer = collision.GetComponent<Customer>();
        // Like the enter, only the gate reacts.
        if (customer != null && equipType == EquipType.Gate)
        {
            if (customer.GetComponent<Canvas>().sortingOrder == 0)
            {
                customer.GetComponent<GraphicRaycaster>().enabled = true;
                cList.Remove(customer);
                // List.Remove ignores customers that were never added, so an exit without a
                // matching enter still closes the gate once the list is empty.
                if (cList.Count <= 0)
                {
                    equipImg.GetComponent<Image>().sprite = AtlasManager.Instance.GetSprite(AtlasType.Equip, equipConfig.DetailIcon);
                    equipImg.GetComponent<Image>().SetNativeSize();
                    isClose = true;
                }
            }
        }
    }
}
