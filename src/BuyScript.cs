/*
 * Progress bar for a customer's purchase. StartRun fills it linearly over GridManager.vegWait
 * seconds, then drops the first entry of the shared buy queue, hides the bar and hands control to
 * the customer's BuyVegDeal.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class BuyScript : MonoBehaviour {

    public Image pro;
    public Customer cus;
    public void ShowBuy() {
        gameObject.SetActive(true);
    }
    public void HideBuy() {
        gameObject.SetActive(false);
    }
    public void StartRun() {
        pro.fillAmount = 0;
        ShowBuy();
        pro.DOFillAmount(1, GridManager.Instance.vegWait).SetEase(Ease.Linear).OnComplete( ()=> {
            CustomerManager.Instance.buyList.RemoveAt(0);
            HideBuy();
            cus.BuyVegDeal();
        });
    }
}
