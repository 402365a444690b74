/// <summary>
/// Holds compile-time constants in regions: folder prefixes, numeric message and red-dot
/// identifiers, and string keys for config entries, sound effects and image names. Every member is
/// public const, so C# copies each value into the code that references it. Changing a value
/// therefore means rebuilding every assembly that uses it. The class has no state and no methods.
/// </summary>
public class Const {
    #region 目录 
    /// <summary>
    /// Each folder prefix ends with a slash, so it can be put straight in front of a file name; for
    /// example, Hotel followed by "x" gives "Hotel/x".
    /// </summary>
    public const string UI = "UI/";
    public const string DM = "DM/";
    public const string Peo = "Peo/";
    public const string Hotel = "Hotel/";
    public const string Assist = "Assist/";
    #endregion
    #region 消息标识
    /// <summary>
    /// Message identifiers run without gaps from 118 to 138, so the next free number is 139. No two
    /// may share a number, because an identifier is told apart only by its value.
    /// </summary>
    public const int RandBg = 118;  //随机背景
    public const int RefreshAchiPage = 119; //刷新成就界面
    public const int ShowVegPlotTurnBtn = 120;  //显示菜地翻页按钮
    public const int ChangeMianTask = 121;  //改变主线任务显示
    public const int RefreshEquipCurrPage = 122;    //刷新设备当前界面
    public const int RefreshEquipAllPage = 123; //刷新设备全部
    public const int RefreshEquipVegNumPage = 124;  //刷新设备数目
    public const int StarChange = 125;  //星级改变
    public const int RefreshEquipPageByType = 126;  //刷新设备界面 按类型
    public const int RefreshLimitState = 127;   //刷新限时状态
    public const int MoneyAdd = 128;    //金钱增加
    public const int OpenMainTask = 129; //打开主线任务
    public const int CloseMainTask = 130;   //关闭主线任务
    public const int RedAdd = 131;  //红包增加
    public const int ChangeWeaHouse = 132;  //改变仓库
    public const int ChangeCusListPage = 133;   //改变顾客列表界面
    public const int ChangeOrder = 134; //改变订单
    public const int ChangeWithdraw = 135;  //改变提现
    public const int ChangeShear = 136; //改变分享
    public const int ChangeWalletTab = 137; //改变钱包页签
    public const int PigChangeMain = 138;   //猪猪点击宝箱弹框更改
   #endregion
    #region 红点标识
    /// <summary>
    /// Red-dot identifiers start at 310, well above the 118–138 message range, so the two groups do
    /// not overlap.
    /// </summary>
    public const int Red_Up = 310;  //登楼主界面
    public const int Red_DayTaskPage = 311; //日常任务界面
    public const int Red_AchiPage = 312;    //成就界面
    #endregion
    #region 不变常量初始化
    #region cfg_Init初始化
    /// <summary>
    /// Each config key's string is exactly its own constant name. Renaming a constant keeps its
    /// meaning only if the string literal stays the same.
    /// </summary>
    public const string UnLockLevel = "UnLockLevel";//解锁等级
    public const string WITHDRAW_DAY_TIMES = "WITHDRAW_DAY_TIMES";//体现次数
    public const string RUBBISH_PRO = "RUBBISH_PRO";//垃圾出现概率
    public const string RUBBISH_MAX = "RUBBISH_MAX";//垃圾最大数量
    public const string CUSTOMER_CREATE = "CUSTOMER_CREATE";//顾客出现概率
    public const string STEAL_CREATE = "STEAL_CREATE";//出现小偷概率
    public const string STEAL_GET_NUM = "STEAL_GET_NUM";//单个小偷抓获数量
    public const string STEAL_SHOW = "STEAL_SHOW";//同时出现小偷数量
    public const string REMOVE_STEAL = "REMOVE_STEAL";//小偷遁走时间
    public const string RUBBISH_DOWN = "RUBBISH_DOWN";//垃圾消失时间
    public const string MAX_WAIT = "MAX_WAIT";//顾客等待最长秒数
    public const string WELCOME_TIME = "WELCOME_TIME";//接待顾客时间
    public const string CUSRED_PRO = "CUSRED_PRO";//顾客派发红包概率
    public const string RUBBISHCRE_STAR = "RUBBISHCRE_STAR";//生成垃圾星级标准
    public const string FOODRED_TIME = "FOODRED_TIME";//食物结算显示 隐藏时间
    public const string VEGNOR_RATE = "VEGNOR_RATE"; //蔬菜提升品质比
    public const string UPVEG_MAX = "UPVEG_MAX"; //蔬菜最大品质
    public const string UPFOOD_MAX = "UPFOOD_MAX"; //食物最大品质
    public const string MAX_SELL = "MAX_SELL"; //最大售卖数量
    public const string STAND_RED_NUM = "STAND_RED_NUM"; //距离红包数
    public const string MAX_STAND_RED = "MAX_STAND_RED"; //最大存储红包
    public const string FOOD_TALK_ICON = "FOOD_TALK_ICON"; //食物谈话 出现图标
    public const string PAORED_MAX = "PAORED_MAX"; //狗狗叼红包最大类型
    /// <summary>
    /// These three keys have no description, but they follow the same rule that the value equals
    /// the name.
    /// </summary>
    public const string ATTENUATION = "ATTENUATION";
    public const string CLICK_RANGE = "CLICK_RANGE";
    public const string CLICK_NUM = "CLICK_NUM";
    #endregion
    #region 音效命名
    /// <summary>
    /// Sound names also equal their constant names. The bracketed notes say when each sound plays.
    /// </summary>
    public const string Background_Music = "Background_Music"; //背景（1分钟到2分钟）
    public const string Collect = "Collect"; //收集(出现黄金箱子获得金币音效)【房间敲锤子1个有即可】
    public const string Dart_Shot = "Dart_Shot"; //飞刀
    public const string Egg_Bomb = "Egg_Bomb"; //砸蛋
    public const string Fork_Falling = "Fork_Falling"; //叉子（叉子掉落）
    public const string Hit = "Hit"; //打击（透支界面开始出现画面）
    public const string Pay_Success = "Pay_Success"; //支付完成
    public const string Receive_Reward = "Receive_Reward"; //领取奖励
    public const string Ring_1 = "Ring_1"; //铃铛（客人离开）
    public const string Ring_2 = "Ring_2"; //铃铛（前台）
    public const string Settlement = "Settlement"; //结算（弹出结算界面的时候）
    public const string Tap = "Tap"; //点击（点击音效）
    public const string Vertigo = "Vertigo"; //眩晕
    #endregion
    #region 图片名称
    /// <summary>
    /// Image names all end in "_half", and each one equals its constant name.
    /// </summary>
    public const string tx_half = "tx_half";
    public const string daily_half = "daily_half";
    public const string cqg_half = "cqg_half";
    public const string dddzp_half = "dddzp_half";
    public const string cdgl_half = "cdgl_half";
    public const string xjfh_half = "xjfh_half";
    public const string dkrl_half = "dkrl_half";
    public const string task_half = "task_half";
    public const string storehouse_half = "storehouse_half";
    #endregion
    #endregion
}
