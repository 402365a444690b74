/*
 * Runs every subsystem's ForChu loader once, in a fixed order, when MainGame.Awake starts up. This
 * fills static save data, such as CenterManager.centerData, before anything reads it.
 */
using UnityEngine;

public class DataEntry : CSingleton<DataEntry> {
    public void DataInit()
    {
        Util.Singleton<UmengUtill>.Instance.ForChu();
        MonoSingleton<LoadCtro>.Instance.ForChu();
        CSingleton<CenterManager>.Instance.ForChu();
        CSingleton<MainPlayManager>.Instance.ForChu();
        CSingleton<SignInCtro>.Instance.ForChu();
        CSingleton<ClockInCtro>.Instance.ForChu();
        CSingleton<DayTaskAchiCtro>.Instance.ForChu();
        CSingleton<FlyCutterCtro>.Instance.ForChu();
        CSingleton<PlayDiglettCtro>.Instance.ForChu();
        CSingleton<PlayerInfoCtro>.Instance.ForChu();
        CSingleton<SettingsCtro>.Instance.ForChu();
        CSingleton<TaskCtro>.Instance.ForChu();
        MonoSingleton<GuideCtro>.Instance.ForChu();
        CSingleton<RunLightCtro>.Instance.ForChu();
        CSingleton<WalletCtro>.Instance.ForChu();

    }
}
