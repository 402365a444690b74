/*
 * Runs the main task panel, which slides in and out. UpdateMainTask fills it from a TaskConfig: it
 * builds the description and progress text, and it decides canGet (whether the reward can be
 * claimed) from TaskCtro's counters or the player's saved data. It then sets the buttons, red
 * point, arrow and highlight images to match. The go button opens the task's detail page. The get
 * button pays the reward, moves TaskCtro to the next task and saves. Show and Hide register and
 * cancel the same four event handlers: two belong to TaskCtro, and two slide this panel open or
 * closed.
 */
using EasyExcelGenerated;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

public class MainTaskPage : MonoBehaviour
{
    public Text desTF, proTF, prizeText;
    public Image taskIcon;

    public CanvasGroup redPoint;

    public Button goBtn, getBtn;
    public Button switchViewBtn1, switchViewBtn2;

    /// <summary>
    /// True when the current task's goal is met. It is recomputed on every UpdateMainTask that
    /// reaches the switch, and while it is true CloseMainTask leaves the panel open.
    /// </summary>
    public bool canGet;

    public Transform uiMask;

    [HideInInspector]
    public bool viewState;

    public TaskConfig currConfig;

    public Transform par;

    /// <summary>
    /// Static access point, set in Awake to whichever instance woke last.
    /// </summary>
    public static MainTaskPage mThis;

    public RectTransform di, maskDi, btPar;
    public GameObject jiantou;

    public ItemMoveScript jian;

    private int jianIndex = 0;
    /// <summary>
    /// The code indexes 0 and 1, so at least two images are needed. lig[1] slides with the panel,
    /// and every entry is shown only while a reward can be claimed.
    /// </summary>
    public List<Image> lig;

    private void Awake()
    {
        mThis = this;
    }

    private void Start()
    {
        switchViewBtn1.onClick.AddListener(SwitchView);
        switchViewBtn2.onClick.AddListener(SwitchView);
        goBtn.onClick.AddListener(OpenDetailPage);

        // The reward goes out before the task advances, so currConfig still describes the task
        // being claimed.
        getBtn.onClick.AddListener(() =>
        {
            CSingleton<AudioManager>.Instance.BtClick();
            Util.Singleton<AdControl>.Instance.UMParsSave("main_task_get", $"{currConfig.TaskId}");
            // A RewType of 1 pays gold, and any other value pays as RewType.Red. UpdateMainTask
            // picks the icon by the same test.
            if (currConfig.RewType == 1)
            {
                FlowScript.mThis.GloadGold(taskIcon.transform, new RewData(RewType.Gold, currConfig.GetRew));
            }
            else
            {
                FlowScript.mThis.GloadGold(taskIcon.transform, new RewData(RewType.Red, currConfig.GetRew));
            }
            // Advancing and showing the next task before saving means the saved data already holds
            // the new task.
            CSingleton<TaskCtro>.Instance.NextTaskNum();
            CSingleton<TaskCtro>.Instance.ShowTask();
            MainPlayManager.SavePlayData();

            jiantou.SetActive(false);
            if (jianIndex != 0)
            {
                MonoSingleton<TimerSystem>.Instance.DeleteTimeTask(jianIndex);
            }
        });

        // Light restarts itself each cycle, so this one call keeps the highlight pulsing for the
        // object's lifetime.
        Light();
    }

    private void SwitchView() {
        MonoSingleton<VFCtro>.Instance.ShowMian(!MonoSingleton<VFCtro>.Instance.isVegPage);
    }

    /// <summary>
    /// The object parameter lets this method be registered for OpenMainPage in Show. The parameter
    /// is ignored.
    /// </summary>
    public void OpenMainTask(object o = null)
    {
        if (!viewState)
        {
            par.DOLocalMoveX(0, 0.5f).SetEase(Ease.InBack);
            lig[1].transform.DOLocalMoveX(0, 0.5f).SetEase(Ease.InBack);
            viewState = true;
        }
    }

    /// <summary>
    /// Does nothing while a reward is claimable, so an unclaimed reward keeps the panel in view.
    /// </summary>
    public void CloseMainTask(object o = null)
    {
        if (canGet)
        {
            return;
        }

        if (viewState)
        {
            // The closed position depends on the current width of di. For example, a width of 400
            // puts par at -362 and lig[1] at -386.
            par.DOLocalMoveX(-di.sizeDelta.x + 38, 0.5f);
            lig[1].transform.DOLocalMoveX(-di.sizeDelta.x + 14, 0.5f);
            viewState = false;
        }
    }

    /// <summary>
    /// Must be paired with Hide, which cancels exactly these four registrations.
    /// </summary>
    public void Show()
    {
        gameObject.SetActive(true);
        EventSystem.Register(EventType.ChangeStar, CSingleton<TaskCtro>.Instance.RefreshPageByStarChange);
        EventSystem.Register(EventType.ChangeMoney, CSingleton<TaskCtro>.Instance.RefreshPageByMoneyChange);
        EventSystem.Register(EventType.OpenMainPage, OpenMainTask);
        EventSystem.Register(EventType.CloseMainPage, CloseMainTask);
    }

    public void OpenDetailPage()
    {
        CSingleton<AudioManager>.Instance.BtClick();
        UIManager.Instance.GetBase<TaskGoPage>().GoDeal(currConfig);
        
        // The weak Main guide runs only once the main guide is finished.
        if (GuideCtro.guideData.isGuided)
        {
            MonoSingleton<UIGuidePanel>.Instance.RunWeakCall(WeakType.Main);
            MonoSingleton<UIGuidePanel>.Instance.RestartRun((int)WeakType.Main);
        }

    }

    /// <summary>
    /// Ends with canGet deciding the whole look of the panel. That covers get versus go button, red
    /// point, arrow motion and highlight images, and it opens the panel unless the veg page is
    /// showing.
    /// </summary>
    public void UpdateMainTask(TaskConfig config)
    {
        // When every task is done, the panel hides and currConfig keeps its previous task.
        if (TaskCtro.taskData.overAllTask) {
            Hide();
            return;
        }

        currConfig = config;

        // Cleared first so that a task type not handled below shows no progress. Such a type also
        // leaves canGet at its previous value.
        proTF.text = "";

        prizeText.text = "+" + currConfig.GetRew;
        if (currConfig.RewType == 1)
        {
            taskIcon.sprite = CSingleton<AtlasManager>.Instance.GetSprite(AtlasType.Common, "icon_jinqian");
        }
        else
        {
            taskIcon.sprite = CSingleton<AtlasManager>.Instance.GetSprite(AtlasType.Common, "icon_hongbao_1");
        }
        taskIcon.SetNativeSize();

        switch ((TaskType)config.TaskType)
        {
            case TaskType.OnePropa:
            case TaskType.Propa:
            case TaskType.Peo:
            case TaskType.Mon:
            case TaskType.Stole:
                desTF.text = string.Format(config.TaskDes, config.ParsTime);
                // Counter tasks compare TaskCtro's count for this task type with ParsTime. For
                // example, a count of 3 against 5 shows "3/5" and canGet is false; a count of 5 or
                // more makes it true.
                proTF.text = TaskCtro.taskData.paraDic[(TaskType)config.TaskType] + "/" + config.ParsTime;
                canGet = TaskCtro.taskData.paraDic[(TaskType)config.TaskType] >= config.ParsTime;
                break;
            case TaskType.AllSpeed:
                desTF.text = string.Format(config.TaskDes, config.ParsTime);
                proTF.text = TaskCtro.taskData.paraDic[(TaskType)config.TaskType] + "/" + config.ParsTime;
                canGet = TaskCtro.taskData.paraDic[(TaskType)config.TaskType] >= config.ParsTime;
                break;
            case TaskType.UpEquip:
                EquipConfig ecc = CSingleton<StaticData>.Instance.GetInfo<EquipConfig>(config.TaskPars);
                desTF.text = string.Format(config.TaskDes, ecc.Name);
                // Equipment tasks are met once the configured item is no longer locked, so
                // progress is only ever 0/1 or 1/1.
                canGet = !Helper.GetDataByList((EquipType)ecc.EquipType, ecc.Id).isLock;
                proTF.text = canGet ? "1/1" : "0/1";
                break;
            case TaskType.UpFood:
                FoodConfig fc = CSingleton<StaticData>.Instance.GetInfo<FoodConfig>($"{config.TaskPars}");
                desTF.text = string.Format(config.TaskDes, fc.Name, config.ParsTime);
                // Food and veg entries are looked up by the string form of TaskPars, while assist
                // and customer entries are looked up by TaskPars itself.
                canGet = MainPlayManager.playData.foodDic[$"{config.TaskPars}"].level >= config.ParsTime;
                proTF.text = MainPlayManager.playData.foodDic[$"{config.TaskPars}"].level + "/" + config.ParsTime;
                break;
            case TaskType.UpVeg:
                VegConfig vc = CSingleton<StaticData>.Instance.GetInfo<VegConfig>($"{config.TaskPars}");
                desTF.text = string.Format(config.TaskDes, vc.Name, config.ParsTime);
                canGet = MainPlayManager.playData.vegDic[$"{config.TaskPars}"].level >= config.ParsTime;
                proTF.text = MainPlayManager.playData.vegDic[$"{config.TaskPars}"].level + "/" + config.ParsTime;
                break;
            case TaskType.UpAssist:
                AssistantConfig ac = CSingleton<StaticData>.Instance.GetInfo<AssistantConfig>(config.TaskPars);
                desTF.text = string.Format(config.TaskDes, ac.Name, config.ParsTime);
                canGet = MainPlayManager.playData.assistDic[config.TaskPars].level >= config.ParsTime;
                proTF.text = MainPlayManager.playData.assistDic[config.TaskPars].level + "/" + config.ParsTime;
                break;
            case TaskType.GetVeg:
                VegConfig vc1 = CSingleton<StaticData>.Instance.GetInfo<VegConfig>($"{config.TaskPars}");
                desTF.text = string.Format(config.TaskDes, vc1.Name, config.ParsTime);
                // GetVeg names the vegetable but counts progress in paraDic under its own task
                // type.
                canGet = TaskCtro.taskData.paraDic[(TaskType)config.TaskType] >= config.ParsTime;
                proTF.text = TaskCtro.taskData.paraDic[(TaskType)config.TaskType] + "/" + config.ParsTime;
                break;
            case TaskType.ULFood:
                FoodConfig fc1 = CSingleton<StaticData>.Instance.GetInfo<FoodConfig>($"{config.TaskPars}");
                desTF.text = string.Format(config.TaskDes, fc1.Name);
                canGet = !MainPlayManager.playData.foodDic[$"{config.TaskPars}"].isLock;
                proTF.text = canGet ? "1/1" : "0/1";
                break;
            case TaskType.ULPeo:
                CustomerConfig cc = CSingleton<StaticData>.Instance.GetInfo<CustomerConfig>(config.TaskPars);
                desTF.text = string.Format(config.TaskDes, cc.Name);
                canGet = !MainPlayManager.playData.customerDic[config.TaskPars].isLock;
                proTF.text = canGet ? "1/1" : "0/1";
                break;
            case TaskType.ULVeg:
                VegConfig vc2 = CSingleton<StaticData>.Instance.GetInfo<VegConfig>($"{config.TaskPars}");
                desTF.text = string.Format(config.TaskDes, vc2.Name);
                canGet = !MainPlayManager.playData.vegDic[$"{config.TaskPars}"].isLock;
                proTF.text = canGet ? "1/1" : "0/1";
                break;
        }

        getBtn.gameObject.SetActive(canGet);
        goBtn.gameObject.SetActive(!canGet);

        // The panel is opened only when the veg page is not showing.
        if (!MonoSingleton<VFCtro>.Instance.isVegPage)
        {
            OpenMainTask();
        }

        redPoint.alpha = canGet ? 1 : 0;

        if (canGet)
        {

            jian.StartMove();
            Util.Singleton<AdControl>.Instance.UMParsSave("main_task_arrive", $"{currConfig.TaskId}");
        }
        else
        {
            jian.ReturnBack();
        }

        // The resize runs as a frame task with a count of 1. Every size is derived from desTF's
        // width. With a width of 200, di becomes 368×86, lig[1] 392×125 and maskDi 498×120,
        // proTF's x becomes 162 and btPar's x becomes 312.
        MonoSingleton<TimerSystem>.Instance.AddFrameTask(() =>
        {

            di.sizeDelta = new Vector2(168 + desTF.transform.GetRectTransform().sizeDelta.x, 86);
            lig[1].transform.GetRectTransform().sizeDelta = new Vector2(di.sizeDelta.x + 24, 125);
            maskDi.sizeDelta = new Vector2(298 + desTF.transform.GetRectTransform().sizeDelta.x, 120);
            proTF.transform.GetRectTransform().anchoredPosition = new Vector2(desTF.transform.GetRectTransform().sizeDelta.x / 2 + 62, proTF.transform.GetRectTransform().anchoredPosition.y);

            btPar.anchoredPosition = new Vector2(112 + desTF.transform.GetRectTransform().sizeDelta.x, btPar.anchoredPosition.y);

        }, 1);
        JianDeal();
    }

    /// <summary>
    /// Returns the name of the first equipment that is still locked among UpEquip tasks, starting
    /// from the current task number, or "" if there is none.
    /// </summary>
    public string GetLockEquip() {
        int tempIndex = TaskCtro.taskData.taskNum;
        while (true) {
            TaskConfig config = CSingleton<StaticData>.Instance.GetInfo<TaskConfig>(tempIndex);
            // The scan stops at the first task id with no config, so any gap in the ids ends the
            // search.
            if (config == null) {
                return "";
            }

            if ((TaskType)config.TaskType == TaskType.UpEquip) {
                EquipConfig ecc = CSingleton<StaticData>.Instance.GetInfo<EquipConfig>(config.TaskPars);
                if (Helper.GetDataByList((EquipType)ecc.EquipType, ecc.Id).isLock) {
                    return ecc.Name;
                }
            }
            tempIndex++;
        }
    }

    /// <summary>
    /// Sets the arrow and every highlight image from canGet. UpdateMainTask calls this last, so it
    /// has the final say on their state.
    /// </summary>
    public void JianDeal() {
        if (canGet)
        {
            jiantou.SetActive(true);
            jian.StartMove();
            for (int i = 0; i < lig.Count; i++) {
                lig[i].gameObject.SetActive(true);
            }
        }
        else {
            jian.ReturnBack();
            jiantou.SetActive(false);
            for (int i = 0; i < lig.Count; i++) {
                lig[i].gameObject.SetActive(false);
            }

        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        EventSystem.Cancel(EventType.ChangeStar, CSingleton<TaskCtro>.Instance.RefreshPageByStarChange);
        EventSystem.Cancel(EventType.ChangeMoney, CSingleton<TaskCtro>.Instance.RefreshPageByMoneyChange);
        EventSystem.Cancel(EventType.OpenMainPage, OpenMainTask);
        EventSystem.Cancel(EventType.CloseMainPage, CloseMainTask);
    }

    /// <summary>
    /// Fades lig[0] and lig[1] to transparent and back, 0.5 each way. Completion of lig[1]'s
    /// fade-in starts the next cycle, so there is no end condition.
    /// </summary>
    public void Light() {
        lig[0].DOColor(new Color(1, 1, 1, 0), 0.5f);
        lig[1].DOColor(new Color(1, 1, 1, 0), 0.5f).OnComplete(() => {
            lig[0].DOColor(new Color(1, 1, 1, 1), 0.5f);
            lig[1].DOColor(new Color(1, 1, 1, 1), 0.5f).OnComplete(() => {
                Light();
            });
        });
    }

}
