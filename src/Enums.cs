/// <summary>
/// The game's enums. Values that the config tables hold (EquipType, LockType, LockUpType,
/// AchiType, DayTaskAndAchiType, AssistType, DMType, DuBaiMainType, DuBaiType, GridType, ...)
/// are the numbers written in those columns; the rest only need distinct values.
/// </summary>

/// <summary>
/// Reward kinds; the value indexes FlowScript's endRectList and textList. Removability is the
/// wallet (cash) figure on MainPage, the same value as Red.
/// </summary>
public enum RewType
{
    Gold = 0,
    Red = 1,
    Removability = Red,
    Star = 2,
    Pig = 3,
    Veg = 4,
    Share = 5,
}

/// <summary>
/// Equipment kinds (EquipConfig/InitConfig/DetailListConfig EquipType column). Names holding
/// "Veg" are crop plots and Veg1..Veg9 run on without a gap (a plot's next plot is +1); Veg9 + 1
/// is not a plot, and Haul - 2 is the last plot of that run. Names holding "Table" are tables.
/// </summary>
public enum EquipType
{
    House = 1,
    Gate = 2,
    Veg1 = 3,
    Veg2 = 4,
    Veg3 = 5,
    Veg4 = 6,
    Veg5 = 7,
    Veg6 = 8,
    Veg7 = 9,
    Veg8 = 10,
    Veg9 = 11,
    Warehouse = 12,
    Haul = 13,
    Canal = 14,
    Fence = 15,
    Peo = 16,
    Floor = 17,
    Wallpaper = 18,
    Cash = 19,
    Table1 = 20,
    Table2 = 21,
    Table3 = 22,
    Table4 = 23,
    Table5 = 24,
    Table6 = 25,
    Veg10 = 26,
    // Leaf .. Leaf + 7: a second block of plots only the guide's unused branch reads.
    Leaf = 27,
}

/// <summary>
/// The equipment page's tabs, in button order.
/// </summary>
public enum EquipPageType
{
    None = -1,
    EquipType = 0,
    VegType = 1,
    FoodType = 2,
    AssistType = 3,
}

/// <summary>
/// DetailListConfig MainType.
/// </summary>
public enum EquipUiType
{
    Equip = 1,
}

/// <summary>
/// Weak (hint) guides. Main..Speed are 0..4, the ones tried in turn and restarted by number.
/// </summary>
public enum WeakType
{
    Main = 0,
    GetSell = 1,
    GetVeg = 2,
    PlantVeg = 3,
    Speed = 4,
    Order = 5,
    Share = 6,
    UnLockEqu = 7,
    UpVeg = 8,
    UpFood = 9,
    Steal = 10,
    MainTask = 11,
    MainPlant = 12,
    None = 13,
}

public enum GuideType
{
    Talk,
    LockReal,
    LockWeak,
    Tip,
    Wait,
    LockReal_Tip,
    LockWeak_Tip,
    LockWeak_Talk,
    LockReal_Talk,
    LockReal_Talk_NoHand,
    LockWeak_Talk_NoHand,
}

public enum LWType
{
    Gold,
    Veg,
    Peo,
    FoodMon,
    Rubbish,
}

/// <summary>
/// Assistant animation states.
/// </summary>
public enum ActionType
{
    Null,
    Idle,
    Run_Front,
    Run_Back,
    RunRL,
    Eating,
    EatIdle,
    CallWaiter,
}

/// <summary>
/// Daily task types (DayTaskConfig type column). Achievements share the numbering: an
/// achievement of type WatchView reads the daily task's total.
/// </summary>
public enum DayTaskAndAchiType
{
    WatchView = 1,
    ClockIn = 2,
    ChasingThief = 3,
    PromotedCount = 4,
    EntertainGuests = 5,
    GoldCount = 6,
}

/// <summary>
/// Achievement types (AchievementConfig type column), numbered after the daily task types.
/// </summary>
public enum AchiType
{
    PassSpecifiedLevels = 7,
    CollectSpecifiedQuantityOfStars = 8,
    WatchingVideo = 9,
    PlayOneDay = 10,
    GroupMenCard = 11,
    NewOneDayPracPrac = 12,
    PlayFullScreenOneDay = 13,
    VegPlotCount = 14,
    VegClassCount = 15,
    GuestsClassCount = 16,
    MenuCount = 17,
    VegAndFood = 18,
}

/// <summary>
/// Unlock conditions (LockCond column).
/// </summary>
public enum LockType
{
    Equip = 1,
    Star = 2,
    Video = 3,
}

/// <summary>
/// Unlock rewards (UpKey column): 1 stars, 2 warehouse capacity, 3 plot yield.
/// </summary>
public enum LockUpType
{
    Star = 1,
    WarehoresCapacity = 2,
    VegPlotYield = 3,
    CoinNum = 4,
    GrowUpTime = 5,
    PickNum = 6,
    SellPrice = 7,
}

/// <summary>
/// Sprite atlases; the name is the Resources path Atlas/&lt;name&gt;.
/// </summary>
public enum AtlasType
{
    Equip,
    SignInPanel,
    TempUI,
    Veg,
    Assist,
    Customer,
    Food,
    Main,
    Common,
    Fruits,
}

/// <summary>
/// Guest kinds; the value indexes GridManager.talkHideTimeList.
/// </summary>
public enum CustomerType
{
    Normal = 0,
    Veg = 1,
    Food = 2,
}

public enum CustomerState
{
    GoWait,
    House,
    OutWait,
    OverFood,
    BuyVeg,
    OverVeg,
    OverRun,
}

public enum DeskDir
{
    Left,
    Right,
}

public enum GridItemDirection
{
    None,
    North,
    South,
    East,
    West,
}

/// <summary>
/// GridMapConfig GridType column; 0 is a plain walkway cell.
/// </summary>
public enum GridType
{
    Road = 0,
    Door = 1,
    House = 2,
    Target = 3,
    VegPoint = 4,
}

/// <summary>
/// Assistants by AssistantConfig id.
/// </summary>
public enum AssistType
{
    XiaoPi = 1,
    Bell = 2,
    Cat = 3,
    Clean = 4,
    Waiter = 5,
}

public enum BehaviorType
{
    Run,
    Idle,
    Eat,
    Call,
}

public enum RubbishType
{
    Food,
}

public enum PaoType
{
    Food,
    Rest,
}

/// <summary>
/// CustomerTalkConfig MainType column.
/// </summary>
public enum DuBaiMainType
{
    Eat = 1,
    Run = 2,
    NoEat = 3,
    NoBuy = 4,
}

/// <summary>
/// CustomerTalkConfig Type column (unique across main types).
/// </summary>
public enum DuBaiType
{
    NoEquip = 1,
    NoBuy1 = 2,
    NoBuy2 = 3,
}

/// <summary>
/// Bullet-comment kinds; the value is the TipsConfig id of the text.
/// </summary>
public enum DMType
{
    Steal = 1,
    Buy = 2,
}

/// <summary>
/// The value indexes PlayDiglettConfig.Score (bomb, super, normal).
/// </summary>
public enum DiglettType
{
    bomb = 0,
    superDiglett = 1,
    normal = 2,
}

public enum RedPointType
{
    SignIn,
    ClockInPage,
    CustomerPage,
    EquipPage,
    DayTaskAchiPage,
}

public enum PageType
{
    None,
}

public enum UIType
{
    Normal,
}
