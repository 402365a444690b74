/*
 * Popup showing a cash-out amount; both buttons only close it.
 */
using UnityEngine;
using UnityEngine.UI;
using EasyExcelGenerated;

public class CashSucPage : UIBase {
    public Text monTF;
    public Button getBt;
    public Button closeBt;
    void Start () {
        getBt.onClick.AddListener(delegate () {
            Hide();
        });
        closeBt.onClick.AddListener(delegate () {

            Hide();
        });
    }
    public void OrderOpen(RunLightConfig config)
    {
        Show();
        monTF.text = "" + config.Num;
        // Logs a "runIndex-1_tixian_Num" key, e.g. runIndex 3, tixian 1 and Num 5 give "2_1_5".
        Util.Singleton<AdControl>.Instance.UMTimesSave("order_cj_tx",(RunLightCtro.runLight.runIndex - 1) + "_" + RunLightCtro.runLight.tixian + "_" + config.Num);
    }
}
