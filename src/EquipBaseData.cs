/*
 * Plain data classes that hold a player's saved game state: MainPlay gathers counters, lists and
 * dictionaries whose values are the small record classes below. Each record gets its id, lock flag
 * and, for some, a level from its constructor. Only AssistData has behaviour: it flips between
 * work and rest and schedules the next flip from a config row found by its id and level.
 */
using System.Collections.Generic;

using System;

public class MainPlay
{
    public List<string> maiDian=new List<string>();//历史记录
    public int starNum = 6;//抄作业星级
    public float redNum = 0;//积分
    public float coin = 0; //创造总金币
    public int videoNum; //视频观看次数
    /// <summary>
    /// Keyed by EquipType, so this and plotDic can hold at most one entry per type, while
    /// equipBuyDic keeps a list so several bought items can share one type.
    /// </summary>
    public Dictionary<EquipType, EquipBaseData> equipDic = new Dictionary<EquipType, EquipBaseData>();//设备
    public Dictionary<EquipType, VegPlotData> plotDic = new Dictionary<EquipType, VegPlotData>();//地块
    public Dictionary<string, VegData> vegDic = new Dictionary<string, VegData>();//蔬菜列表	
    public Dictionary<int, CustomerData> customerDic = new Dictionary<int, CustomerData>();//客户列表
    public Dictionary<int, AssistData> assistDic = new Dictionary<int, AssistData>();//助手列表
    public Dictionary<string, FoodData> foodDic = new Dictionary<string, FoodData>();//成品食物列表
    public Dictionary<EquipType, List<EquipBaseData>> equipBuyDic = new Dictionary<EquipType, List<EquipBaseData>>();//已购买的设备

    public int lockPlotIndex = 0; //地块解锁进程
    public float xiaoPiAllGlod; //创造总收入
    public List<RubbishData> rubbishList = new List<RubbishData>();
    public int starIndex = 1;//星星进度增加
    public int goldIndex = 1;//金币收入兑换
    /// <summary>
    /// Each MainPlay starts with its own new list holding these three vegetable ids.
    /// </summary>
    public List<string> unLockVegList = new List<string> { "1", "18", "29" };//解锁蔬菜
    public int upVegTimes;
    public int upFoodTimes;
    public Dictionary<int, ShearData> shearDic=new Dictionary<int, ShearData>();
    public int shareRed;
    public int solicitTimes=15;
    /// <summary>
    /// Holds default(DateTime) until something assigns it.
    /// </summary>
    public DateTime solicitLockTime;
    public int standNum = 0;
    public int getVegTimes = 0;
    public int waterTimes = 20;
    public int sellTimes = 0;
    public int rangGetTimes = 0;
}

public class EquipBaseData
{
    public EquipType equipType;
    public bool isLock;
    public int equipId;

    /// <summary>
    /// equipId is not set here and stays 0 until assigned.
    /// </summary>
    public EquipBaseData(EquipType type,bool locked)
    {
        equipType= type;
        isLock= locked;
    }
}

public class VegData
{
    public string vegId;
    public float vegNum;
    public bool isLock;
    public int level;
    public VegData(string id, float num, bool locked = false)
    {
        vegId=id; vegNum= num;isLock= locked;
        // Every new vegetable starts at level 1, whatever the caller passes.
        level = 1;
    }
}


public class CustomerData
{
    public int customerId;
    public bool isLock;
    public bool prizeState;//是否领了亲密度奖励
    public CustomerData(int id,bool _isLock)
    {
        customerId= id;isLock= _isLock;
        prizeState = false;
    }
}

public class FoodData
{
    public string foodId;//对应库存
    public int level;
    public bool isLock;
    public FoodData(string id,int lv,bool locked)
    {
        foodId = id;level = lv;isLock = locked;
    }
}

public class AssistData
{
    public int id;
    public int level;
    public bool isLock;
    public bool workState;//工作、休息状态
    /// <summary>
    /// workState starts false, so the first SwitchState call schedules FunTimes and marks the
    /// helper as working.
    /// </summary>
    public DateTime nextStateTime;
    public AssistData(int assistId,int lv,bool locked)
    {
        id = assistId;level = lv;isLock = locked;
    }
    /// <summary>
    /// The config key joins id and level with an underscore, so id 3 at level 2 reads row "3_2".
    /// The time is computed before workState is toggled, so a working helper gets now plus
    /// RestTimes and then becomes resting, and the duration always belongs to the state being
    /// entered.
    /// </summary>
    public void SwitchState()
    {
        var config = CSingleton<StaticData>.Instance.GetInfo<EasyExcelGenerated.UpAssisConfig>(id + "_" + level);
        if(workState)
            nextStateTime=GameClock.GetGameTime.AddSeconds( config.RestTimes);
        else
            nextStateTime = GameClock.GetGameTime.AddSeconds(config.FunTimes);
        workState = !workState;
    }
}
