/*
 * Shows the cash red-envelope page: task rows built from MainPlayManager.playData.shearDic, a bar
 * of the balance out of 200, and a scrolling ticker line. The first Show creates one
 * ShearItemScript row per record. Later Shows and the ShearRedUpdateView event only re-sort sList
 * and rebind the existing rows by index, so sList and cList must keep the same length. CheckShow
 * opens the page when a finished, unclaimed task matches a vegetable id. ShearData holds each
 * task's progress and claim flag and supplies the sort weight.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 现金红包
/// </summary>
public class ShearRedPage : UIBase
{
    public Transform content;
    public Button closeBt, addBt;
    public Text telTF;
    public Image proImg;
    public Text proTF;
    public Button tiBt;
    public RectTransform cont;
    public List<ShearItemScript> cList = new List<ShearItemScript>();
    public Transform s;
    public string guideVegId;
    public bool tuGide;
    List<ShearData> sList;
    bool isGuide;
    Sequence seq = null;
    void Start()
    {
        closeBt.onClick.AddListener(() =>
        {
            if (tuGide)
            {
                tuGide = false;
                MonoSingleton<UIGuidePanel>.Instance.curWeak = WeakType.Share;
                MonoSingleton<UIGuidePanel>.Instance.weakStep = 1;
            }
            // When both flags are set, the Order guide wins because it is written last. Hide then
            // clears isGuide.
            if (isGuide)
            {
                MonoSingleton<UIGuidePanel>.Instance.curWeak = WeakType.Order;
                MonoSingleton<UIGuidePanel>.Instance.weakStep = 0;
            }
            Hide();
            Util.Singleton<AdControl>.Instance.ShowPicDeal("xjfh_half");
        });

        tiBt.onClick.AddListener(() => 
        {
            AudioManager.Instance.BtClick();
            // The tip is shown whatever the balance is.
            TipScript.mThis.ShowTip("提现进度不足，无法提现");
        });

        // Registered in Start, so broadcasts sent before this page's first Start are not handled
        // here.
        EventSystem.Register(AType.ShearRedUpdateView, (o) =>
        {
            UpdateView(false);
        });
    }

    public void GuideShow()
    {
        isGuide = true;
        Show();
    }

    public override void Show()
    {
        base.Show();
        Util.Singleton<AdControl>.Instance.ShowBanner();
        cont.anchoredPosition = Vector2.zero;
        if (cList.Count <= 0)
        {
            sList = new List<ShearData>();
            sList.Clear();
            foreach (var d in MainPlayManager.playData.shearDic)
            {
                // ShearData is a class, so the list holds the same objects as the dictionary, and
                // claims written through shearDic appear here without rebuilding.
                sList.Add(d.Value);
            }
            // getOrder plus id puts ready-to-claim rows first, then in-progress rows, then claimed
            // rows, each group by id. Example: ready id 3 gives -9997, in-progress id 1 gives 1,
            // and claimed id 2 gives 10002.
            sList.Sort((a, b) => (a.getOrder() + a.id).CompareTo(b.getOrder() + b.id));
            for (int i = 0; i < sList.Count; i++)
            {
                ShearItemScript item = GameObject.Instantiate(Resources.Load<ShearItemScript>("Prefabs/UI/ShearItem"), content);
                item.Init(sList[i]);
                cList.Add(item);
            }
        }
        else
        {
            UpdateView(true);
        }
        // Example: a balance of 50 fills the bar to 0.25.
        proImg.fillAmount = (float)MainPlayManager.playData.shareRed / 200f;
        proTF.text = MainPlayManager.playData.shareRed + "/200元";
        telTF.transform.GetRectTransform().anchoredPosition = new Vector2(0, 1.3f);
        // Builds the ticker from random digits, two after the leading 1 and four after the mask,
        // zero-padded by d2 and d4.
        telTF.text = "恭喜:1" + Random.Range(0, 100).ToString("d2") + "*****" + Random.Range(0, 10000).ToString("d4") + "   成功提现200元";
        StartTel();
        StartCoroutine(ToMove());

        Util.Singleton<AdControl>.Instance.UMTimesSave("xjfh_show");
    }

    /// <summary>
    /// Returns false until the main guide is done. With no rows yet, this only builds sList, and
    /// the Show it calls creates the rows. The page opens on the first sorted record that matches
    /// vegId and is finished but unclaimed.
    /// </summary>
    public bool CheckShow(string vegId)
    {
        if (GuideCtro.guideData.isGuided == false)
        {
            return false;
        }
        if (cList.Count <= 0)
        {
            sList = new List<ShearData>();
            sList.Clear();
            foreach (var d in MainPlayManager.playData.shearDic)
            {
                sList.Add(d.Value);
            }
            sList.Sort((a, b) => (a.getOrder() + a.id).CompareTo(b.getOrder() + b.id));
            for (int i = 0; i < sList.Count; i++)
            {
                if (sList[i].CanGet(sList[i], vegId))
                {
                    Show();
                    return true;
                }
            }
        }
        else
        {
            sList.Sort((a, b) => (a.getOrder() + a.id).CompareTo(b.getOrder() + b.id));
            for (int i = 0; i < sList.Count; i++)
            {
                if (sList[i].CanGet(sList[i], vegId))
                {
                    Show();
                    return true;
                }
            }
        }
        return false;
    }

    public void UpdateView(bool isMove)
    {
        // Rows are not reordered. The row at index i is rebound to whatever record now sits at
        // index i.
        sList.Sort((a, b) => (a.getOrder() + a.id).CompareTo(b.getOrder() + b.id));
        for (int i = 0; i < sList.Count; i++)
        {
            cList[i].Init(sList[i],isMove);
        }
        // isMove is true only from Show. The event path leaves the bar to ChangePro.
        if (isMove)
        {
            proImg.DOFillAmount(MainPlayManager.playData.shareRed / 200f,0.5f);
            proTF.text = MainPlayManager.playData.shareRed + "/200元";
        }
    }
    public void ChangePro(float start)
    {
        proImg.DOFillAmount(MainPlayManager.playData.shareRed / 200f, 0.5f);
        // Counts the label from start to the current balance over 0.5 seconds, truncating each
        // step to a whole number.
        DOTween.To(value =>
        {
            proTF.text = (int)value + "/200元";
        }, start, MainPlayManager.playData.shareRed, 0.5f);
    }

    public void StartTel()
    {
        // The label rises to 25, is moved to -35 with new text, then slides back to 1.3 and
        // restarts. The 2-second delay comes before the whole sequence starts.
        seq = DOTween.Sequence();
        seq.Append(telTF.transform.GetRectTransform().DOAnchorPosY(25, 0.5f)
            .OnComplete(() =>
            {
                telTF.transform.GetRectTransform().anchoredPosition = new Vector2(0, -35f);
                telTF.text = "恭喜:1" + Random.Range(30, 100).ToString("d2") + "*****" + Random.Range(0, 10000).ToString("d4") + "   成功提现200元";
            }));
        seq.SetDelay(2);
        seq.Append(telTF.transform.GetRectTransform().DOAnchorPosY(1.3f, 0.5f)
            .OnComplete(() =>
            {
                seq.Kill();
                StartTel();
            }));
    }

    public override void Hide()
    {
        AudioManager.Instance.BtClick();
        base.Hide();
        // Killing the sequence stops its self-restarting loop.
        seq.Kill();
        seq = null;
        isGuide = false;
    }

    IEnumerator ToMove()
    {
        // Slides rows in 0.05 seconds apart, from the positions where Init parked them.
        for (int i = 0; i < cList.Count; i++)
        {
            cList[i].MoveItem();
            yield return new WaitForSeconds(0.05f);
        }
        yield return null;
    }
}

/// <summary>
/// 红包数据
/// </summary>
public class ShearData
{
    public int num;//达成进度
    public int id;
    public bool isGet;
    public int max;
    public string vegId;

    public ShearData(int t)
    {
        num = 0;
        id = t;
        isGet = false;
        // max and vegId are copied from the config row once, at creation.
        EasyExcelGenerated.ShearRedConfig config = StaticData.Instance.GetInfo<EasyExcelGenerated.ShearRedConfig>(id);
        max = config.PlantNum;
        vegId = config.VegId;
    }
    /// <summary>
    /// The sort weight is 10000 once claimed, -10000 when finished but unclaimed, and 0 while in
    /// progress.
    /// </summary>
    public int getOrder()
    {
        if (isGet)
        {
            return 10000;
        }
        else
        {
            if (num >= max)
            {
                return -10000;
            }
            else
            {
                return 0;
            }
        }
    }

    /// <summary>
    /// Counts one planting only when the vegetable id matches, and stops at max.
    /// </summary>
    public void AddNum(string vId)
    {
        if (vId == vegId)
        {
            if (num < max)
            {
                num++;
            }
        }
    }

    /// <summary>
    /// Checks the record passed in, not this one, and reads PlantNum again from the config instead
    /// of using max.
    /// </summary>
    public bool CanGet(ShearData d, string vegId)
    {
        if (d.vegId != vegId)
        {
            return false;
        }
        EasyExcelGenerated.ShearRedConfig config = StaticData.Instance.GetInfo<EasyExcelGenerated.ShearRedConfig>(d.id);
        if (d.num >= config.PlantNum)
        {
            if (d.isGet == false)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }

}
