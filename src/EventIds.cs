/// <summary>
/// Message ids for EventSystem, one holder per part of the game. A broadcast reaches the listener
/// meant for it because both name the same Const id; holders with no id in Const take ids from
/// 139 on, after Const's range.
/// </summary>

// 星级改变: main-task strip (TaskCtro.RefreshPageByStarChange) and the main page's red points.
// 金钱增加: the payload is the gold amount as an int (TaskCtro.RefreshPageByMoneyChange casts it).
public static class EventType
{
    public const int UpdataStarValue = Const.StarChange;
    public const int ChangeStar = Const.StarChange;
    public const int ChangeMoney = Const.MoneyAdd;
    public const int OpenMainPage = Const.OpenMainTask;
    public const int CloseMainPage = Const.CloseMainTask;
}

public static class ConstSystemEvent
{
    public const int OnFoodChanged = Const.StarChange;      // MainPage.UpdateStar
    public const int OnGoldChanged = Const.MoneyAdd;        // MainPage.UpdateGlod
    public const int OnWithdrawChanged = Const.ChangeWithdraw; // wallet money and withdraw tier shown on MainPage
    public const int OnConfirm = Const.PigChangeMain;       // piggy bank figure on MainPage
}

public static class MsgId
{
    public const int CHANGECOIN = Const.MoneyAdd;
    public const int CLOSECUSTOR = Const.ChangeCusListPage;
    public const int STARNUMCHANGE = Const.StarChange;
}

public static class EventID
{
    public const int TASK_STAR_COIN_CHANGED = Const.StarChange;
    public const int CUSTOMER_ORDER_STAR_COIN_SEND = Const.ChangeCusListPage;
    public const int VEG_CHANGE_NUM = Const.RefreshEquipVegNumPage;
    public const int EVENT_STEALESCAPE = 139;
}

// EquipPage's listeners.
public static class EventEnum
{
    public const int RefreshData = Const.ChangeWeaHouse;            // veg and food rows, also while hidden
    public const int PageRefresh = Const.StarChange;                 // after each unlock, use, hire or upgrade (EventType.UpdataStarValue)
    public const int AllPageRefresh = Const.RefreshEquipAllPage;
    public const int VegNumRefreshData = Const.RefreshEquipVegNumPage;
    public const int PageRefreshByType = Const.RefreshEquipPageByType; // payload: EquipPageType
    public const int MainOrderRefresh = Const.ChangeOrder;
}

public static class ManagerEvent
{
    public const int RefreshEquipPage = Const.RefreshEquipPageByType;  // payload: EquipPageType
    public const int WareHousePageDataChange = Const.ChangeWeaHouse;
}

public static class EEventType
{
    public const int VegNumChange = Const.RefreshEquipVegNumPage;
}

public static class EVENT_TYPE
{
    public const int ON_REFRESH_VEGPAGE = Const.ShowVegPlotTurnBtn;   // VegPlot.ShowTurnBtn
    public const int ON_REFRESH_VEGSPAGE = 140;
}

public static class EventMessage
{
    public const int GetDayTaskPrize = Const.Red_DayTaskPage;
    public const int GetAchiPrize = Const.Red_AchiPage;
}

public static class EventDefineEnum
{
    public const int ChangeLimitStatue = Const.RefreshLimitState;
}

public static class InDefine
{
    public const int RedIconWD = Const.ChangeWithdraw;
}

public static class AType
{
    public const int ShearRedUpdateView = Const.ChangeShear;
}

public static class EventDefine
{
    public const int WXMoneyLook = Const.ChangeWalletTab;   // payload: the chosen WalletConfig
}
