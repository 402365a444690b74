/*
 * A tappable rubbish icon. Init shows its sprite, and a tap plays the particles, deletes the item
 * from the saved rubbish list, saves, and returns the object to the pool 0.3 s later.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class RubbishItemScript : MonoBehaviour {

    public Button iconBt;
    public Image icon;
    public RubbishData data;
    private Dictionary<int, string> imgDic = new Dictionary<int, string>()
    {
        { 0, "icon_pinguohe" },
        { 1, "icon_xiangjiaopi" },
        { 2, "icon_yilaguan" }
    };
    public ParticleSystem par;
    
    // Use this for initialization
    void Start () {
        iconBt.onClick.AddListener(ClickDeal);
	}
    public void ClickDeal() {
        CSingleton<AudioManager>.Instance.BtClick();
        HideItem();
    }
    public void Init(RubbishData d) {
        data = d;
        // Only Food items set a sprite, and rImg must be 0, 1 or 2. Other types keep the sprite
        // the object already had.
        if (data.type == RubbishType.Food) {
            icon.sprite = CSingleton<AtlasManager>.Instance.GetSprite(AtlasType.Common,imgDic[d.rImg]);
            icon.SetNativeSize();
        }
    }
    public void HideItem() {
        par.Play();
        MainPlayManager.playData.rubbishList.Remove(data);
        MainPlayManager.SavePlayData();
        MonoSingleton<TimerSystem>.Instance.AddTimeTask(delegate ()
        {
            MonoSingleton<ObjectPool>.Instance.Unspawn(gameObject);
        }, 0.3f, 1, false, PETimeUnity.Second);
    }
}
/// <summary>
/// Record kept in playData.rubbishList. List.Remove finds it by reference, since Equals is not
/// overridden.
/// </summary>
public class RubbishData
{
    public int rId;
    public RubbishType type;
    public int rImg;
    public RubbishData(int id, RubbishType t,int r) {
        rId = id;
        type = t;
        rImg = r;
    }
}
