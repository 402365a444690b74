/*
 * Runs the prize wheel: each finished order grants one spin, taken after ShowRwAd's callback, and
 * the lit cell steps around lightList until it stops on a chosen cell. RunDeal resets the step
 * state, GetRandom picks the target cell, CalculaGe works out where to slow down, and RunCircle
 * schedules one timer task per step with the delay from FindTime. On landing, a type 0 cell opens
 * RedPage and other cells call Withdraw, whose reply decides whether the spin is kept or handed
 * back.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RunLightScript : MonoBehaviour
{
    public List<LightItem> lightList; // 格子

    public Button startBt; //开始按钮
    public Text timeTF;
    public GameObject li;
    public Animator ani;
    int circle; //圈数
    int choose; //结果
    bool isRun; //是否在进行动画
    int runGe; //走到结果要几个。
    int slowGe;
    /// <summary>
    /// This runIndex counts steps of the current spin and is separate from
    /// RunLightCtro.runLight.runIndex, the spins used.
    /// </summary>
    int runIndex; // 当前跑到第几个
    int firChoose; //第一次进入循环
    int curChoose; //当前走到第几个
    int nowCircle; //这次进入循环走到第几个
    bool checkOut; //是否检查结果
    List<float> speed;
    List<float> startTime;
    /// <summary>
    /// circle is the number of full laps before landing is allowed. speed holds a step delay per
    /// lap counter 0 to 3, and startTime holds the five delays used when speeding up and slowing
    /// down.
    /// </summary>
    public RunLightScript()
    {
        circle = 3;
        speed = new List<float>() { 0.05f, 0.05f, 0.05f, 0.1f };
        startTime = new List<float>() { 0.2f, 0.175f, 0.15f, 0.135f,0.12f};
    }

    private void Awake()
    {
        
    }

    // Start is called before the first frame update
    void Start()
    {
        startBt.onClick.AddListener(() =>
        {
            if (isRun)
            {
                TipScript.mThis.ShowTip("请稍后操作", null);
                return;
            }
            // Spins left are orders reached minus spins used; the spin is only consumed inside the
            // ad callback.
            if (RunLightCtro.runLight.order - RunLightCtro.runLight.runIndex > 0)
            {
                Util.Singleton<AdControl>.Instance.ShowRwAd("dddzp_cj_video", new AndroidControl.Callback(() =>
                {
                    isRun = true;
                    // runIndex is raised before RunDeal, so GetRandom reads the order row of the
                    // spin just taken.
                    RunLightCtro.runLight.runIndex++;
                    Util.Singleton<AdControl>.Instance.UMTimesSave("order_cj", (RunLightCtro.runLight.runIndex - 1).ToString());
                    RunLightCtro.Save();
                    RunDeal();
                    UpdTime(false);
                }));
            }
            else
            {
                TipScript.mThis.ShowTip("暂无抽奖机会,请完成当前订单!", null);
            }
        });

        for (int i = 0; i < lightList.Count; i++)
        {
            lightList[i].Init(i, curChoose == i);
        }

        // Only Type 1 rows get a withdrawal counter, starting at 0, and only when none were
        // loaded.
        if (RunLightCtro.runLight.tiDic.Keys.Count == 0)
        {
            var cs = CSingleton<StaticData>.Instance.GetInfoList<EasyExcelGenerated.RunLightConfig>();//1 capash 
            for (int i = 0; i < cs.Count; i++)
            {
                if(cs[i].Type == 1)
                {
                    RunLightCtro.runLight.tiDic.Add(cs[i].Id,0);
                }
            }
        }
    }

    public void UpdTime(bool isShow = true)
    {
        // With isShow false the run flag and li are both turned off whatever the count; otherwise
        // they are on only while spins remain.
        timeTF.text = "剩余抽奖次数:" + (RunLightCtro.runLight.order - RunLightCtro.runLight.runIndex);
        if (!isShow)
        {
            ani.SetBool("run", false);
            li.SetActive(false);
        }
        else
        {
            if (RunLightCtro.runLight.order - RunLightCtro.runLight.runIndex > 0)
            {
                ani.SetBool("run", true);
                li.SetActive(true);
            }
            else
            {
                ani.SetBool("run", false);
                li.SetActive(false);
            }
        }
    }
    public void RunDeal()
    {
        nowCircle = 0;
        runIndex = 0;
        firChoose = curChoose;
        checkOut = false;
        GetRandom();
        CalculaGe();
        RunCircle();
    }

    //得出随机结果
    public void GetRandom()
    {
        // runLight.runIndex - 1 names the spin just taken, e.g. runIndex 1 reads the row for 0.
        EasyExcelGenerated.OrderConfig config = CSingleton<StaticData>.Instance.GetInfo<EasyExcelGenerated.OrderConfig>(RunLightCtro.runLight.runIndex - 1);
        if (config == null)
        {
            var cs = CSingleton<StaticData>.Instance.GetInfoList<EasyExcelGenerated.OrderConfig>();
            config = cs[cs.Count - 1];
        }
        // roll lies in 0 to 99 and walks the cumulative Power weights: with Power 50, 30, 20 a
        // roll of 65 passes 50 and stops below 80, choosing cell 1. A roll past the weight total
        // leaves cell 0.
        int roll = Random.Range(0, 100);
        int runningTotal = 0;
        choose = 0;
        for (int i = 0; i < config.Power.Length; i++)
        {
            runningTotal += config.Power[i];
            if (roll < runningTotal)
            {
                choose = i;
                break;
            }
        }

        // A recommended order overrides the roll; rewOrder counts from 1, so 6 selects cell 5.
        if(CSingleton<RunLightCtro>.Instance.rewOrder != -1)
        {
            choose = CSingleton<RunLightCtro>.Instance.rewOrder - 1;
        }
    }

    /// 计算走格子数
    public void CalculaGe()  
    {
        // Example with 8 cells, curChoose 5 and choose 2: runGe = 8 - 1 - 5 + 2 = 4 and slowGe = 3
        // * 8 + 4 - 4 = 24.
        if (choose - curChoose > 0)
        {
            runGe = choose - curChoose;
        }
        else
        {
            runGe = lightList.Count - 1 - curChoose + choose ;
        }
        slowGe = circle * lightList.Count + runGe - 4 ;//总格子数
    }

    public void RunCircle()
    {
        // The delay argument FindTime() is evaluated when the task is scheduled, so each step's
        // wait uses the step count and lap before that step.
        MonoSingleton<TimerSystem>.Instance.AddTimeTask(() =>  //弄一个速率表，不是逐渐减慢速度，而是给一些变量，
        {
            //自己这个关掉
            lightList[curChoose].DealChange(false);
            if (curChoose == lightList.Count - 1)
            {
                curChoose = 0;
            }
            else
            {
                curChoose++;
            }
            //下一个开启
            lightList[curChoose].DealChange(true);
            // Landing needs checkOut, which turns on only after the lit cell has come back to
            // firChoose circle times.
            if (checkOut && curChoose == choose)
            {
                lightList[curChoose].BlLight(()=> {
                    // isRun is cleared as soon as the blink callback runs, ahead of the withdrawal
                    // request.
                    isRun = false;
                    if (lightList[choose].type == 0)
                    {
                        UIManager.Instance.GetBase<RedPage>().OrderOpenRed(RedIn.Order);
                    }
                    else
                    {
                        // tiDic is keyed by config Id and read with curChoose + 1, so a Type 1
                        // cell's Id must equal its index plus one. Five withdrawals cap a cell,
                        // and the spin is handed back by lowering runIndex.
                        if (RunLightCtro.runLight.tiDic[(curChoose + 1)] >= 5)
                        {
                            // A recommendation of a capped cell is dropped, so the next spin is random.
                            CSingleton<RunLightCtro>.Instance.rewOrder = -1;
                            TipScript.mThis.ShowTip("同一额度已达到五次上限", null);
                            RunLightCtro.runLight.runIndex--;
                            UpdTime(true);
                            RunLightCtro.Save();
                            return;
                        }
                        else
                        {
                            // The cell's withdrawal count picks the Key entry, so Key needs an
                            // entry for each count 0 to 4.
                            WeChatContral.Instance.Withdraw(lightList[curChoose].config.Key[RunLightCtro.runLight.tiDic[(curChoose + 1)]], (value) => {
                                if (value == "1" || value == "213")//提现成功1
                                {
                                    // A successful spin that came from a recommendation clears
                                    // rewOrder, so later spins go back to the random roll.
                                    if (CSingleton<RunLightCtro>.Instance.rewOrder != -1)
                                    {
                                        CSingleton<RunLightCtro>.Instance.rewOrder = -1;
                                        RunLightCtro.runLight.adTimes = 0;
                                        RunLightCtro.runLight.isUp = true;
                                        RunLightCtro.Save();
                                    }
                                    TipScript.mThis.ShowTip("提现成功，请留意微信信息！", null);
                                    RunLightCtro.runLight.tiDic[curChoose + 1]++;
                                    RunLightCtro.runLight.tixian++;
                                    RunLightCtro.Save();
                                    UIManager.Instance.GetBase<CashSucPage>().OrderOpen(lightList[choose].config);
                                    CenterManager.AddWx(lightList[curChoose].config.Num);
                                    MesBoxScript.mThis.ShowPlayGet(lightList[curChoose].config.Num + "");
                                }
                                else if (value.Contains("402") || value.Contains("209"))
                                {
                                    RunLightCtro.runLight.tiDic[curChoose + 1]++;
                                    RunLightCtro.runLight.tixian++;
                                    RunLightCtro.Save();
                                    UIManager.Instance.GetBase<CashSucPage>().OrderOpen(lightList[choose].config);
                                    TipScript.mThis.ShowTip("该额度只能提现1次!", null);
                                    CenterManager.AddWx(lightList[curChoose].config.Num);
                                    MesBoxScript.mThis.ShowPlayGet(lightList[curChoose].config.Num + "");
                                }
                                else if (value.Contains("214"))
                                {
                                    // This branch and the two below hand the spin back by lowering
                                    // runIndex and saving.
                                    RunLightCtro.runLight.runIndex--;
                                    UpdTime(true);
                                    RunLightCtro.Save();
                                    TipScript.mThis.ShowTip("提现过于频繁，请稍后再试！", null);
                                }
                                else if (value == "")
                                {
                                    RunLightCtro.runLight.runIndex--;
                                    UpdTime(true);
                                    RunLightCtro.Save();
                                }
                                else
                                {
                                    RunLightCtro.runLight.runIndex--;
                                    UpdTime(true);
                                    RunLightCtro.Save();
                                    TipScript.mThis.ShowTip("提现失败！", null);
                                }
                            }); 
                        }
                    }
                    UpdTime(true);
                });
            }
            else
            {
                if (curChoose == firChoose)
                {
                    nowCircle++;
                    if(nowCircle >= circle)
                    {
                        checkOut = true;
                    }
                }
                runIndex++;
                RunCircle();
            }
        }, FindTime());
    }

    public float FindTime()
    {
        // Steps 0 to 4 speed up through startTime, from 0.2 down to 0.12.
        if(runIndex < 5)
        {
            return startTime[runIndex];
        }
        else
        {
            if (runIndex >= slowGe)
            {
                // From slowGe on the delays run back up: slowGe uses 0.12 and slowGe + 4 uses 0.2,
                // and the index stays valid for steps slowGe to slowGe + 4.
                return startTime[4-(runIndex - slowGe)];
            }
            else
            {
                // Between those, the delay depends on the lap: 0.05 for laps 0 to 2 and 0.1 once
                // nowCircle reaches 3.
                return speed[nowCircle];
            }
        }
    }
}
