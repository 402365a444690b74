/*
 * Moves one guest cell by cell along grid paths and reacts when each path ends. InitData resets a
 * pooled guest, picks its starting state and path from its type, and starts movement; after that
 * the caller polls UpdatePath until it returns false. UpdatePath, GoNextTarByState and OnCustLeave
 * share the route fields (state, targetIndex, fromGrid, toGrid, progressPath, finding). Each
 * endpoint either starts the next leg or stops the guest and hands control to FoodDeal or the
 * vegetable purchase, whose timers set finding again later. FoodDeal, BuyVegDeal and StealEatDeal
 * deduct dish ingredients from the saved stock, broadcast VegNumChange and save.
 */
using System;
using DG.Tweening;
using EasyExcelGenerated;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class Customer : MonoBehaviour
{
    /// <summary>
    /// Current leg of the route. It selects which pathIndex entry becomes targetIndex, and
    /// UpdatePath branches on it whenever a path runs out.
    /// </summary>
    private CustomerState state;//顾客状态

    /// <summary>
    /// Path key passed to GridItem.GetNextItem and GetDirection; ChangePeoSit also uses it as a
    /// GridMapConfig id.
    /// </summary>
    public int targetIndex;//寻路路径
    public GridItem fromGrid;//移动起点
    public GridItem toGrid;//移动终点
    /// <summary>
    /// Interpolation fraction from fromGrid to toGrid; it is reset to 0 whenever a new pair of
    /// cells is chosen.
    /// </summary>
    float progressPath;//移动进度
    /// <summary>
    /// While false, UpdatePath does nothing and returns true, so the guest stands still.
    /// </summary>
    bool finding;//顾客移动
    public CustomerAnim anim;
    public ActionType currActionType;//动作状态
    private int clickTab = -1000;

    public CustomerState State
    {
        get => state;
        set => state = value;
    }

    private CustomerAndFood customerAndFood;

    public CustomerType type;
    public Bitem pao;
    public bool waitEat;

    public Image food;

    public GameObject chiDi;
    public Image chiProImg;
    public GameObject proDi;
    public Image proImg;
    float clickTimes;

    public Button peoClickBtn;
    private int eatTime;
    private int maxTime;

    public Transform guideB;
    public DuBaiScript duBai;
    public BuyScript buy;
    Tween cTween;
    bool isEat;
    int ranIndex;
    /// <summary>
    /// Reset to 0 in OnCustLeave.
    /// </summary>
    public int rubIndex;
    GridMapConfig gConfig;

    private void Start()
    {
        peoClickBtn.onClick.AddListener(ClickDeal);
    }

    /// <summary>
    /// Set by OnCustLeaveForSteal so that StealEatDeal, and its delayed task, return without doing
    /// anything; InitData clears it.
    /// </summary>
    bool isStop;

    /// <summary>
    /// GetTarByType runs before fromGrid and toGrid are computed because it sets both state and
    /// targetIndex. customerAndFood is stored before pao.InitData, which reads it. The button and
    /// raycaster stay disabled while the guest walks in.
    /// </summary>
    public void InitData(CustomerAndFood customerAndFood, CustomerType t = CustomerType.Normal)
    {
        clickTimes = 0;
        progressPath = 0;
        isStop = false;
        waitEat = false;
        isEat = false;
        proDi.SetActive(false);
        chiDi.SetActive(false);
        hand.SetActive(false);
        duBai.HideTalk();
        proImg.fillAmount = 0;
        type = t;
        targetIndex = GetTarByType(type);

        fromGrid = GridManager.Instance.goInPoint[type];
        toGrid = fromGrid.GetNextItem(targetIndex);
        transform.localScale = new Vector3(.9f, .9f, .9f);
        transform.GetComponent<Canvas>().sortingOrder = 3;
        transform.GetComponent<GraphicRaycaster>().enabled = false;
        finding = true;
        peoClickBtn.enabled = false;
        InitShow(customerAndFood.config);
        PlayAnim(BehaviorType.Run);

        this.customerAndFood = customerAndFood;
        pao.InitData(this.customerAndFood, type);
        if (type == CustomerType.Normal)
        {
            var foodTk = CSingleton<StaticData>.Instance.GetGlobal("FOOD_TALK_ICON");
            //抬手
            int ran = Random.Range(0, (int) foodTk[0] + (int) foodTk[1]);
            if (ran > foodTk[0])
            {
                duBai.ShowTalk(DuBaiMainType.Eat);
            }
            else
            {
                pao.ShowPao(PaoType.Food, true);
            }
        }
        else if (type == CustomerType.Veg)
        {
            pao.ShowPao(PaoType.Food, false);
        }
        else
        {
            // This covers guests that are neither Normal nor Veg; their run talk appears after
            // passTalkWait.
            MonoSingleton<TimerSystem>.Instance.AddTimeTask(() => { duBai.ShowTalk(DuBaiMainType.Run, true); },
                GridManager.Instance.passTalkWait);
        }
    }

    //顾客类型是否吃过饭
    public int GetTarByType(CustomerType type)
    {
        if (type == CustomerType.Normal)
        {
            state = CustomerState.GoWait;
            return GridManager.Instance.pathIndex[CustomerState.GoWait];
        }
        else if (type == CustomerType.Veg)
        {
            state = CustomerState.BuyVeg;
            return GridManager.Instance.pathIndex[CustomerState.BuyVeg];
        }
        else
        {
            state = CustomerState.OverRun;
            return GridManager.Instance.pathIndex[CustomerState.OverRun];
        }
    }

    //切换显示内容 改变食物UI表现
    public void ChangeFood()
    {
        // Sets the dish sprite at native size but leaves the image inactive.
        food.sprite = CSingleton<AtlasManager>.Instance.GetSprite(AtlasType.Food,
            CSingleton<StaticData>.Instance
                .GetInfo<FoodConfig>(customerAndFood.eatFond).FoodIcon);
        food.SetNativeSize();
        food.gameObject.SetActive(false);
    }

    //根据配置切换模型
    void InitShow(CustomerConfig config)
    {
        anim.InitShow(config);
    }

    //顾客上菜后逻辑处理
    public void FoodDeal()
    {
        // Called when the guest reaches the House cell. With enough stock, the ingredients are
        // deducted and the guest resumes after eatWait; Normal guests also throw money 2 or 3
        // seconds after that, since an int Random.Range excludes its upper bound. Without stock,
        // isEat stays false, so the door branch of UpdatePath shows the NoEat talk.
        if (EnoughEat())
        {
            //扣菜
            CSingleton<DayTaskAchiCtro>.Instance.AddAchiSave(AchiType.VegAndFood, 1);
            isEat = true;
            FoodConfig info = CSingleton<StaticData>.Instance
                .GetInfo<FoodConfig>(customerAndFood.eatFond);
            // For each ingredient, the cost is subtracted from both the stock and the taken-out
            // count, and each is clamped at 0. Taken-out is then zeroed if it exceeds stock. For
            // example, stock 2, taken 5 and cost 2 give stock 0 and taken 3; since 0-3<0, taken
            // becomes 0.
            for (int i = 0; i < info.CostVeg.Length; i++)
            {
                MainPlayManager.playData.vegDic[info.CostVeg[i]].vegNum -= info.CostVegNum[i];
                GameManager.Instance.takenOutVegDic[info.CostVeg[i]].vegNum -= info.CostVegNum[i];
                if (MainPlayManager.playData.vegDic[info.CostVeg[i]].vegNum < 0)
                    MainPlayManager.playData.vegDic[info.CostVeg[i]].vegNum = 0;
                if (GameManager.Instance.takenOutVegDic[info.CostVeg[i]].vegNum < 0)
                    GameManager.Instance.takenOutVegDic[info.CostVeg[i]].vegNum = 0;
                if (MainPlayManager.playData.vegDic[info.CostVeg[i]].vegNum -
                    GameManager
                        .Instance
                        .takenOutVegDic[info.CostVeg[i]].vegNum < 0)
                    GameManager
                            .Instance
                            .takenOutVegDic[info.CostVeg[i]]
                            .vegNum =
                        0;
            }

            EventSystem.Broadcast(EEventType.VegNumChange);
            MainPlayManager.SavePlayData();
            MonoSingleton<TimerSystem>.Instance.AddTimeTask(() =>
            {
                finding = true;
                //正常客人
                if (type == CustomerType.Normal)
                {
                    MonoSingleton<TimerSystem>.Instance.AddTimeTask(OnThrowMoney,
                        Random.Range(2, 4));
                }

                // Grows back to the 0.9 walking scale, undoing the 0.65 shrink applied at the
                // door.
                transform.DOScale(new Vector3(.9f, .9f, .9f), 1f)
                    .SetDelay(.8f);
            }, GridManager.Instance.eatWait);
        }
        else
        {
            isEat = false;
            MonoSingleton<TimerSystem>.Instance.AddTimeTask(() =>
            {
                finding = true;
                transform.DOScale(new Vector3(.9f, .9f, .9f), 1f)
                    .SetDelay(.8f);
            }, GridManager.Instance.noEatWait);
        }
    }

    public void FailEat()
    {
    }

    //继续寻路
    public void GoNextTarByState(CustomerState t, bool keepFinding = true)
    {
        // Continues from the cell just reached, so progressPath restarts at 0. Pass keepFinding=false to
        // keep the guest standing until something else sets finding.
        state = t;
        // The new leg starts from the previous toGrid, so toGrid must not be null when this is
        // called.
        targetIndex = GridManager.Instance.pathIndex[state];
        fromGrid = toGrid;
        toGrid = fromGrid.GetNextItem(targetIndex);
        progressPath = 0;
        finding = keepFinding;
    }

    private void OnThrowMoney()
    {
        ThrowMoney.Instance.CreateMoneyEffect(this, pao.money, 2);
    }

    //顾客支付
    public void OnCustLeave(CustomerState s)
    {
        // Unlike GoNextTarByState, this keeps fromGrid, aims toGrid at fromGrid.southItem, forces
        // the front-facing run and leaves progressPath unchanged.
        state = s;
        //大门
        targetIndex = GridManager.Instance.pathIndex[state];
        toGrid = fromGrid.southItem;
        PlayAnim(BehaviorType.Run, GridItemDirection.South);
        chiDi.SetActive(false);
        finding = true;

        CustomerManager.Instance.ForCustomerToDesk();
        food.gameObject.SetActive(false);//隐藏食物
        // Gives an int from 6 to 14; the value is forced to 6 while the guide is not yet done.
        ranIndex = Random.Range(6, 15);
        if (!GuideCtro.guideData.isGuided)
        {
            ranIndex = 6;
        }

        rubIndex = 0;
    }

    public void OnCustLeaveForSteal()
    {
        // Setting isStop first cancels any eating started by StealEatDeal, including its pending
        // half-second task.
        isStop = true;
        GoNextTarByState(CustomerState.OverRun);
        PlayAnim(BehaviorType.Run);
    }

    //坐下吃饭
    public void OnBeginEat(GridItem desk, int _targetIndex)
    {
    }

    //结账
    void OnPay()
    {
        PlayAnim(BehaviorType.Idle);
    }

    //更新寻路
    public bool UpdatePath()
    {
        if (!finding || toGrid == null)
        {
            return true;
        }

        if (progressPath >= 1f)
        {
            // When the path continues, the guest steps to the next cell. In GoWait, however, it
            // stays on toGrid with progress at 1 or more until a later call changes state.
            if (toGrid.GetNextItem(targetIndex) != null)
            {
                if (state != CustomerState.GoWait)
                {
                    fromGrid = toGrid;
                    toGrid = toGrid.GetNextItem(targetIndex);
                    progressPath = 0;
                    PlayAnim(BehaviorType.Run);
                }
            }
            else
            {
                // At the door the guest shrinks to 0.65 and walks into the house.
                if (state == CustomerState.GoWait && toGrid.type == GridType.Door)
                {
                    duBai.HideTalk();
                    pao.HidePao();
                    transform.DOScale(new Vector3(.65f, .65f, .65f), 1f)
                        .SetDelay(.3f);
                    GoNextTarByState(CustomerState.House);
                    PlayAnim(BehaviorType.Run);
                }
                else if (state == CustomerState.House && toGrid.type == GridType.House)
                {
                    // GoNextTarByState runs first so that the idle pose uses the new path's
                    // direction. The guest stays stopped until FoodDeal's timer sets finding.
                    GoNextTarByState(CustomerState.OutWait, false);
                    PlayAnim(BehaviorType.Idle);
                    FoodDeal();
                }
                else if (state == CustomerState.OutWait && toGrid.type == GridType.Door)
                {
                    if (!isEat)
                    {
                        duBai.ShowTalk(DuBaiMainType.NoEat, true);
                    }

                    GoNextTarByState(CustomerState.OverFood);
                    PlayAnim(BehaviorType.Run);
                }
                else if (state == CustomerState.BuyVeg && toGrid.type == GridType.VegPoint)
                {
                    // The guest stops at the stall. It buys when there is stock and the stall is
                    // open; otherwise, after noVegWait, it walks on with a refusal line chosen by
                    // whether the dish's VegId is locked.
                    pao.HidePao();
                    GoNextTarByState(CustomerState.OverVeg, false);
                    PlayAnim(BehaviorType.Idle);

                    if (EnoughEat() && VegSellScript.mThis.isOpen)
                    {
                        CSingleton<DayTaskAchiCtro>.Instance.AddAchiSave(AchiType.VegAndFood, 1);
                        buy.StartRun();
                        CSingleton<TaskCtro>.Instance.AddMainTaskTimes(TaskType.Peo, 1);
                    }
                    else
                    {
                        MonoSingleton<TimerSystem>.Instance.AddTimeTask(() =>
                        {
                            finding = true;
                            PlayAnim(BehaviorType.Run);
                            var info = CSingleton<StaticData>.Instance
                                .GetInfo<FoodConfig>(customerAndFood.eatFond);
                            if (MainPlayManager.playData.vegDic[info.VegId].isLock)
                            {
                                duBai.ShowSpecialTalk(DuBaiMainType.NoBuy, DuBaiType.NoBuy1);
                            }
                            else
                            {
                                duBai.ShowSpecialTalk(DuBaiMainType.NoBuy, DuBaiType.NoBuy2);
                            }

                            // Removes the head of buyList, assuming this guest is first in that
                            // queue.
                            CustomerManager.Instance.buyList.RemoveAt(0);
                        }, GridManager.Instance.noVegWait);
                    }
                }

                // Evaluated after the branches above, and only when no next cell exists.
                if ((state == CustomerState.OverFood || state == CustomerState.OverVeg ||
                     state == CustomerState.OverRun) && toGrid.type == GridType.Target)
                {
                    finding = false;
                    return false;
                }
            }
        }
        else
        {
            // At a steady frame rate, each cell takes about 1/3 second. LerpUnclamped can place
            // the guest slightly past toGrid on the frame where progress passes 1.
            progressPath += Time.deltaTime * 3;
            transform.position = Vector3.LerpUnclamped(fromGrid.transform.position,
                toGrid.transform.position, progressPath);
        }

        return true;
    }

    /// <summary>
    /// Resumes walking, applies the same two-count ingredient deduction as FoodDeal, then throws
    /// money at once.
    /// </summary>
    public void BuyVegDeal()
    {
        finding = true;
        FoodConfig info = CSingleton<StaticData>.Instance.GetInfo<FoodConfig>(customerAndFood.eatFond);
        for (int i = 0; i < info.CostVeg.Length; i++)
        {
            MainPlayManager.playData.vegDic[info.CostVeg[i]].vegNum -= info.CostVegNum[i];
            GameManager.Instance.takenOutVegDic[info.CostVeg[i]].vegNum -= info.CostVegNum[i];
            if (MainPlayManager.playData.vegDic[info.CostVeg[i]].vegNum < 0)
                MainPlayManager.playData.vegDic[info.CostVeg[i]].vegNum = 0;
            if (GameManager.Instance.takenOutVegDic[info.CostVeg[i]].vegNum < 0)
                GameManager.Instance.takenOutVegDic[info.CostVeg[i]].vegNum = 0;
            if (MainPlayManager.playData.vegDic[info.CostVeg[i]].vegNum -
                GameManager
                    .Instance
                    .takenOutVegDic[info.CostVeg[i]].vegNum < 0)
                GameManager
                        .Instance
                        .takenOutVegDic[info.CostVeg[i]]
                        .vegNum =
                    0;
        }

        EventSystem.Broadcast(EEventType.VegNumChange);
        MainPlayManager.SavePlayData();
        OnThrowMoney();
        PlayAnim(BehaviorType.Run);
    }

    public void ChangePeoSit()
    {
        // targetIndex is used as a GridMapConfig id. A Dir of 0 seats the guest at the desk's
        // sitL, and any other value at sitR.
        gConfig = CSingleton<StaticData>.Instance.GetInfo<GridMapConfig>(targetIndex);
        transform.position = gConfig.Dir == 0
            ? ((DeskItemScript) GameManager.Instance.equipDic[(EquipType) gConfig.EquipType]).sitL.position
            : ((DeskItemScript) GameManager.Instance.equipDic[(EquipType) gConfig.EquipType]).sitR.position;
    }

    /// <summary>
    /// After 0.5 s, deducts stock only. The taken-out count is not decremented; it is only zeroed
    /// when it exceeds the remaining stock.
    /// </summary>
    public void StealEatDeal()
    {
        if (isStop)
        {
            return;
        }

        food.gameObject.SetActive(false);
        chiDi.SetActive(false);
        pao.ShowPao(PaoType.Food, false);

        PlayAnim(BehaviorType.Call);
        MonoSingleton<TimerSystem>.Instance.AddTimeTask(() =>
        {
            if (isStop)
            {
                return;
            }

            pao.EatFood();
            FoodConfig info = CSingleton<StaticData>.Instance
                .GetInfo<FoodConfig>(customerAndFood.eatFond);
            for (int i = 0; i < info.CostVeg.Length; i++)
            {
                MainPlayManager.playData.vegDic[info.CostVeg[i]].vegNum -= info.CostVegNum[i];
                if (MainPlayManager.playData.vegDic[info.CostVeg[i]].vegNum < 0)
                    MainPlayManager.playData.vegDic[info.CostVeg[i]].vegNum = 0;
                if (MainPlayManager.playData.vegDic[info.CostVeg[i]].vegNum -
                    GameManager.Instance.takenOutVegDic[info.CostVeg[i]].vegNum < 0)
                    GameManager.Instance.takenOutVegDic[info.CostVeg[i]].vegNum = 0;
            }

            EventSystem.Broadcast(EEventType.VegNumChange);
            MainPlayManager.SavePlayData();
        }, .5f);

        Debug.Log($"顾客ID: {customerAndFood.config.Id}  去{targetIndex}号桌 吃{customerAndFood.eatFond}号菜");
    }

    /// <summary>
    /// Returns false if the dish config is missing or any ingredient stock is below its cost. A
    /// dish with no CostVeg entries always passes.
    /// </summary>
    public bool EnoughEat()
    {
        var info = CSingleton<StaticData>.Instance.GetInfo<FoodConfig>(customerAndFood.eatFond);
        if (info == null)
        {
            return false;
        }

        for (int i = 0; i < info.CostVeg.Length; i++)
        {
            if (MainPlayManager.playData.vegDic[info.CostVeg[i]].vegNum < info.CostVegNum[i])
            {
                return false;
            }
        }

        return true;
    }

    //顾客动画控制
    private void PlayAnim(BehaviorType behaviorType, GridItemDirection dir)
    {
        if (behaviorType == BehaviorType.Run)
        {
            if (dir == GridItemDirection.South)
            {
                anim.SwitchState(ActionType.Run_Front);
                currActionType = (ActionType.Run_Front);
            }
            else if (dir == GridItemDirection.North)
            {
                anim.SwitchState(ActionType.Run_Back);
                currActionType = (ActionType.Run_Back);
            }
            else if (dir == GridItemDirection.East)
            {
                anim.SwitchState(ActionType.RunRL);
                currActionType = (ActionType.RunRL);
            }
            else if (dir == GridItemDirection.West)
            {
                anim.SwitchState(ActionType.RunRL, true);
                currActionType = (ActionType.RunRL);
            }
        }
    }

    //顾客动画控制
    private void PlayAnim(BehaviorType behaviorType)
    {
        // Faces along the path from fromGrid. When there is no direction, nothing changes,
        // including for Eat, Call and Idle.
        GridItemDirection dir = fromGrid.GetDirection(targetIndex);
        if (dir == GridItemDirection.None) return;
        if (behaviorType == BehaviorType.Run)
        {
            if (dir == GridItemDirection.South)
            {
                anim.SwitchState(ActionType.Run_Front);
                currActionType = (ActionType.Run_Front);
            }
            else if (dir == GridItemDirection.North)
            {
                anim.SwitchState(ActionType.Run_Back);
                currActionType = (ActionType.Run_Back);
            }
            else if (dir == GridItemDirection.East)
            {
                anim.SwitchState(ActionType.RunRL);
                currActionType = (ActionType.RunRL);
            }
            else if (dir == GridItemDirection.West)
            {
                anim.SwitchState(ActionType.RunRL, true);
                currActionType = (ActionType.RunRL);
            }
        }
        else if (behaviorType == BehaviorType.Eat)
        {
            anim.SwitchState(ActionType.Eating, fromGrid.deskDir == DeskDir.Left);
            currActionType = (ActionType.Eating);
        }
        else if (behaviorType == BehaviorType.Call)
        {
            anim.SwitchState(ActionType.CallWaiter, fromGrid.deskDir == DeskDir.Left);
            currActionType = (ActionType.CallWaiter);
        }
        else if (behaviorType == BehaviorType.Idle)
        {
            // Idle is mirrored only when the path points West.
            anim.SwitchState(ActionType.Idle, dir == GridItemDirection.West);
            currActionType = ActionType.Idle;
        }
    }

    public void ClickDeal()
    {
    }

    /// <summary>
    /// While the guide is unfinished, rubbish is always created. After that, it needs more stars
    /// than RUBBISHCRE_STAR[0], fewer items than RUBBISH_MAX[0], and a draw that passes. For
    /// example, RUBBISH_PRO = [1,4] gives about a 25% chance. The rubbish variant is an int from 0
    /// to 2.
    /// </summary>
    public void ShowRubbish(GridItem gridItem)
    {
        if (!GuideCtro.guideData.isGuided)
        {
            RubbishData rubbishData =
                new RubbishData(gridItem.index, RubbishType.Food, Random.Range(0, 3));
            MainPlayManager.playData.rubbishList.Add(rubbishData);
            MainPlayManager.SavePlayData();
            GridManager.Instance.CreateRubbish(rubbishData);
            return;
        }

        var rubbishCre = CSingleton<StaticData>.Instance.GetGlobal("RUBBISHCRE_STAR");
        var rubbishMax = CSingleton<StaticData>.Instance.GetGlobal("RUBBISH_MAX");
        if (MainPlayManager.playData.starNum > rubbishCre[0] &&
            MainPlayManager.playData.rubbishList.Count < rubbishMax[0])
        {
            var pro = CSingleton<StaticData>.Instance.GetGlobal("RUBBISH_PRO");
            if (pro[0] >= Random.Range(0f, pro[1]))
            {
                RubbishData rubbishData =
                    new RubbishData(gridItem.index, RubbishType.Food, Random.Range(0, 3));
                MainPlayManager.playData.rubbishList.Add(rubbishData);
                MainPlayManager.SavePlayData();
                GridManager.Instance.CreateRubbish(rubbishData);
                GridManager.Instance.assistDic.ContainsKey(AssistType.Clean);
            }
        }
    }

    public Transform guide;
    public GameObject hand;
    public Action guideCall;

    /// <summary>
    /// One-shot: the callback runs only after the guide is done and is cleared once invoked.
    /// </summary>
    public void RunGuide()
    {
        if (GuideCtro.guideData.isGuided && guideCall != null)
        {
            guideCall.Invoke();
            guideCall = null;
        }
    }
}
