using System;
using System.Collections;
using EasyExcelGenerated;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One cell of the order lottery wheel (RunLightScript). Cell index i shows RunLightConfig Id
/// i + 1; type is the config's Type (0 red packet, 1 WeChat cash of Num yuan).
/// </summary>
public class LightItem : MonoBehaviour
{
    public GameObject lightObj;
    public Text numTF;
    public int type;
    public RunLightConfig config;

    public void Init(int index, bool lit)
    {
        config = CSingleton<StaticData>.Instance.GetInfo<RunLightConfig>(index + 1);
        if (config != null)
        {
            type = config.Type;
            numTF.text = type == 1 ? config.Num + "元" : "红包";
        }
        DealChange(lit);
    }

    public void DealChange(bool lit)
    {
        lightObj.SetActive(lit);
    }

    /// <summary>
    /// The chosen cell blinks three times, then onDone runs with the light left on.
    /// </summary>
    public void BlLight(Action onDone)
    {
        StartCoroutine(Blink(onDone));
    }

    IEnumerator Blink(Action onDone)
    {
        for (int i = 0; i < 3; i++)
        {
            lightObj.SetActive(false);
            yield return new WaitForSeconds(0.15f);
            lightObj.SetActive(true);
            yield return new WaitForSeconds(0.15f);
        }
        onDone?.Invoke();
    }
}
