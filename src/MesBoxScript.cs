/*
 * Every 60 seconds after StartMes, slides a withdrawal notice in, holds it and slides it back out.
 * The notice names a random configured name with a random amount. If ShowPlayGet was called since
 * the last notice, it names the player instead, with the given amount and their total.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using EasyExcelGenerated;

public class MesBoxScript : MonoBehaviour {
    public Text mesTF;
    public static MesBoxScript mThis;

    private List<float> suiList = new List<float>() { 0.3f, 0.4f,0.5f, 0.8f, 1f, 50f, 100f, 150f, 200f, 300f };
    private List<NameConfig> nameList = new List<NameConfig>();

    public RectTransform rec;

    public bool isGet;
    public string monNum;

    private void Awake() {
        mThis = this;
    }

    public void StartMes() {
        // The method is invoked by its name string, so renaming ShowMes silently stops the
        // notices.
        InvokeRepeating("ShowMes", 60, 60);
    }

    public void ShowMes() {

        float mon = suiList[Random.Range(0,suiList.Count)];
        int ranNum = Random.Range(1,500);
        if (isGet) {
            mesTF.text = "恭喜<color='#44ae5a'>" + WeChatContral.Instance.name.Value + "</color>成功提现<color='#fe3d3d'>" + monNum + "元</color>,累计提现<color='#fe3d3d'>" + CenterManager.centerData.getWx + "元</color>";
            // The player's notice is shown only once, and the next one goes back to a random name.
            isGet = false;
            monNum = "";
        }
        else {
            // ranNum is an integer from 1 to 499. For example, an amount of 300 with ranNum 120
            // shows a total of 420, while 0.5 with 120 shows 120.
            mesTF.text = "恭喜<color='#44ae5a'>" + GetName() + "</color>成功提现<color='#fe3d3d'>" + mon + "元</color>,累计提现<color='#fe3d3d'>" + (mon > ranNum ? ranNum + mon : ranNum) + "元</color>";
        }
        rec.anchoredPosition = new Vector2(0,280);

        rec.DOAnchorPos(new Vector2(0, -90), 1).OnComplete(() => {
            MonoSingleton<TimerSystem>.Instance.AddTimeTask(() => {
                rec.DOAnchorPos(new Vector2(0, 280), 1).SetAutoKill(true);
            }, 2);
        });
    }

    public void ShowPlayGet(string num) {
        isGet = true;
        monNum = num;
    }

    /// <summary>
    /// Loads the name list on first use (and again while it is empty). Names longer than four
    /// characters are cut to four followed by "...".
    /// </summary>
    public string GetName() {
        if (nameList.Count == 0) {
            nameList = CSingleton<StaticData>.Instance.GetInfoList<NameConfig>();
        }

        string name = nameList[Random.Range(0, nameList.Count)].Name;
        return name.Substring(0, name.Length > 4 ? 4 : name.Length) + (name.Length > 4 ? "..." : "");
    }
}
