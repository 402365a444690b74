/*
 * Draws the withdraw progress bar on RedPage as the wallet's money divided by diNum * 10000,
 * capped at 1. ShowNor shows the current share. ShowDeal shows it too, then after 0.5 seconds
 * tweens the second image and the percent text to the share after RedManager.redRew is added, and
 * plays a particle along a Bezier path when that crosses 100%. The button either collects the
 * packet and opens the wallet, or, with isNor, closes the packet and comes back to it through the
 * wallet.
 */
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class RedProBox : MonoBehaviour
{
    public Text tiTF;
    public Image proImg,proImg2;
    public Text proTF;
    public Button tiBt;
    public Text exTF;
    public GameObject tiImg; 
    public GameObject par;
    public List<Transform> listPoint;
    public Animator li;
    public bool isNor;

    private void Start()
    {
        tiBt.onClick.AddListener(delegate
        {
            // The button does nothing during the guide.
            if(!GuideCtro.guideData.isGuided)
            {
                return;
            }

            CSingleton<AudioManager>.Instance.BtClick();
            if (!isNor)
            {
                UIManager.Instance.GetBase<RedPage>().GetDeal();
                UIManager.Instance.Show<WalletPage>();
            }
            else
            {
                UIManager.Instance.GetBase<RedPage>().CloseDeal();
                UIManager.Instance.GetBase<WalletPage>().RedToWallet(delegate {
                    UIManager.Instance.GetBase<RedPage>().NorShow();
                });
                
            }
        });
    }

    /// <summary>
    /// Hides the particle, the animator object and the extra text so a reused bar starts with none
    /// of them showing; pageInit calls it on redBox.
    /// </summary>
    public void NorRes()
    {
        par.SetActive(false);
        li.gameObject.SetActive(false);
        exTF.gameObject.SetActive(false);
    }

    public void ShowNor()
    {
        tiBt.gameObject.SetActive(true);
        exTF.gameObject.SetActive(false);
        // Reads RedManager.oldNeedAd, while ShowDeal reads the wallet's needAd.
        if (CSingleton<RedManager>.Instance.oldNeedAd == 0)
        {
            tiTF.text = "可提现";
        }
        else
        {
            tiTF.text = "再领约" + CSingleton<RedManager>.Instance.oldNeedAd + "个红包即可提现";
        }
        // For example, money 2500 with diNum 1 gives 0.25, shown as 25.00%. Values above 1 are
        // capped, and at exactly 1 the full icon shows.
        float s = WalletCtro.walletData.money / (WalletCtro.walletData.diNum * 10000f);
        float sNum = s > 1 ? 1 : s;
        tiImg.SetActive(sNum == 1);
        proImg.fillAmount = sNum;
        proImg2.fillAmount = sNum;
        proTF.text = string.Format("{0}%", (sNum * 100).ToString("0.00"));
    }

    public void ShowDeal()
    {
        ConfigMgr.Instance.extraValue = 0.0f;
        float s = WalletCtro.walletData.money / (WalletCtro.walletData.diNum * 10000f);
        float sNum = s > 1 ? 1 : s;
        tiImg.SetActive(sNum == 1);
        // Adds the packet's redRew. With money 9000, redRew 1500 and diNum 1, sNum is 0.9 and
        // nSNum is 1 (capped from 1.05), so the crossing effect plays.
        float nS = (WalletCtro.walletData.money + CSingleton<RedManager>.Instance.redRew) / (WalletCtro.walletData.diNum * 10000f);
        float nSNum = nS > 1 ? 1 : nS;

        if (WalletCtro.walletData.needAd == 0)
        {
            tiTF.text = "可提现";
        }
        else
        {
            tiTF.text = "再领约" + WalletCtro.walletData.needAd + "个红包即可提现";
        }


        // A negative current share is drawn as 0.
        if (sNum < 0)
        {
            sNum = 0;
        }

        float t = 1;
        proImg.fillAmount = sNum;
        proImg2.fillAmount = sNum;
        proTF.text = string.Format("{0}%", (sNum * 100).ToString("0.00"));

        // The delay runs through UniRx and is tied to this component by AddTo, so it is disposed
        // if the object is destroyed first.
        Observable.Timer(System.TimeSpan.FromSeconds(0.5)).Subscribe(_ => {
            proImg2.DOFillAmount(nSNum, t).SetEase(Ease.Linear).OnComplete(() =>
            {
                // Plays only when this packet takes the bar from below 100% to full.
                if (sNum < 1 && nSNum >= 1)
                {
                    par.SetActive(true);
                    Vector3[] path = GetPath(listPoint[0].localPosition, listPoint[1].localPosition, listPoint[2].localPosition, 50);
                    par.transform.DOLocalPath(path, 1f, PathType.Linear, PathMode.Sidescroller2D, 10).SetEase(Ease.OutCirc).OnComplete(() =>
                    {
                        par.SetActive(false);
                        // Puts the particle back at the path start for the next run.
                        par.transform.localPosition = listPoint[0].localPosition;
                    });
                }

                tiImg.SetActive(nSNum == 1);
            });

            // The percent text counts from the old share to the new one over the same time t as
            // the fill.
            DOTween.To((float value) =>
            {
                if (value > 100)
                {
                    value = 100;
                }
                proTF.text = string.Format("{0}%", value.ToString("0.00"));
            }, sNum * 100, nSNum * 100, t);
        }).AddTo(this);

    }


    /// <summary>
    /// Samples the path the same way as RedPage.GetPath: 50 steps give 51 points from listPoint[0]
    /// to listPoint[2].
    /// </summary>
    public Vector3[] GetPath(Vector3 start, Vector3 middle, Vector3 end, int count)
    {
        float tUnit = (float)(1 / (decimal)count);
        Vector3[] vectors = null;
        // count + 1 points, so the last one is the end point (t = 1).
        vectors = new Vector3[count + 1];
        for (int i = 0; i <= count; i++)
        {
            vectors[i] = BezierCurve(start, middle, end, i * tUnit);
        }
        return vectors;
    }

    public Vector3 BezierCurve(Vector3 P0, Vector3 P1, Vector3 P2, float t)
    {
        Vector3 bezierPoint = Vector3.zero;
        float tUnitS = (1 - t) * (1 - t);
        float tS = t * t;
        bezierPoint = P0 * tUnitS + 2 * (1 - t) * t * P1 + tS * P2;
        bezierPoint.y = P0.y * tUnitS + 2 * (1 - t) * t * P1.y + tS * P2.y;
        bezierPoint.z = P0.z * tUnitS + 2 * (1 - t) * t * P1.z + tS * P2.z;
        return bezierPoint;
    }
}
