/*
 * Sets up one reward icon for a reward flight. It stores the RewData, picks the sprite, size and
 * scale from the reward type, and toggles the optional par effect. Veg uses the crop's LastImg
 * from the Veg atlas at half scale, Pig and Share use a packet icon at 0.8, and the rest use full
 * size.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewItem : MonoBehaviour
{
    public Image icon;
    public RewData data;
    public GameObject par;
    public void InitData(RewData d,EasyExcelGenerated.VegConfig veg=null)
    {
        data = d;
        if (par != null)
        {
            par.SetActive(false);
        }

        // veg must be given for Veg rewards; RedPage passes the VegConfig of the crop.
        if (data.type == RewType.Veg)
        {
            icon.sprite = CSingleton<AtlasManager>.Instance.GetSprite(AtlasType.Veg, veg.LastImg);
            icon.SetNativeSize();
            icon.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        }
        else if (data.type == RewType.Pig)
        {
            icon.sprite = Resources.Load<Sprite>("UI/icon_hongbao");
            icon.SetNativeSize();
            icon.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        }
        else if (data.type == RewType.Share)
        {
            icon.sprite = Resources.Load<Sprite>("UI/icon_hongbao");
            icon.SetNativeSize();
            icon.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            if (par != null)
            {
                par.SetActive(true);
            }
            return;
        }
        else
        {
            if (par != null)
            {
                // par stays off for Gold and turns on for the other types that fall through here;
                // Share turns it on itself and returns early.
                par.SetActive(data.type != RewType.Gold);
            }
            icon.sprite = Resources.Load<Sprite>("UI/" + (data.type == RewType.Gold ? "icon_jinqian" : "icon_hongbao"));
            icon.SetNativeSize();
            icon.transform.localScale = Vector3.one;
        }
    }
}
