/*
 * Loads the main play record from "MainPlay.dat" and applies rewards to it. AddRew branches on the
 * reward type. Gold and stars change playData, red money changes WalletCtro's data and saves it
 * there, and pig rewards go to the piggy bank. Each of these branches animates MainPage's counter
 * from the old value to the new one. Vegetable rewards only broadcast an event. Every call then
 * ends with SavePlayData, which writes to disk only once GuideCtro.guideData.isGuided is true.
 * GetVegHigh returns the id of a random unlocked vegetable.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MainPlayManager : CSingleton<MainPlayManager>
{
    /// <summary>
    /// A static shared by all callers, null until ForChu runs.
    /// </summary>
    public static MainPlay playData;
    //存档加载
    public void ForChu()
    {
        playData = BayatGames.SaveGamePro.SaveGame.Load<MainPlay>("MainPlay.dat");

        if (null == playData)
        {
            playData = new MainPlay();
        }
    }

    //存档保存
    public static void SavePlayData()
    {
        // While isGuided is false, changes stay in memory only and are not written to
        // "MainPlay.dat".
        if (GuideCtro.guideData.isGuided)
        {
            BayatGames.SaveGamePro.SaveGame.Save<MainPlay>("MainPlay.dat", playData);
        }
    }

    //获取奖励
    public void AddRew(RewData r)
    {
        if (r.type == RewType.Gold)
        {
            // The old value is taken before the change so RunNumber can animate from it to the new
            // total.
            var a = playData.coin;
            playData.coin += r.num;
            UIManager.Instance.GetBase<MainPage>().RunNumber(RewType.Gold, a, playData.coin);

            if (r.num > 0)
            {
                // Only positive gold counts toward the daily task and the main coin task, with num cast to int.
                CSingleton<DayTaskAchiCtro>.Instance.AddDayTaskSave(DayTaskAndAchiType.GoldCount, (int)r.num);
                EventSystem.Broadcast(MsgId.CHANGECOIN, (int)r.num);
            }
        }
        else if (r.type == RewType.Red)
        {
            // Red rewards raise both the current balance and the lifetime total, and WalletCtro
            // saves them itself, apart from SavePlayData.
            var a= WalletCtro.walletData.money;
            WalletCtro.walletData.money+= r.num;
            WalletCtro.walletData.allGet += r.num;
            WalletCtro.Save();
            UIManager.Instance.GetBase<WalletPage>().UpdateView();
            UIManager.Instance.GetBase<MainPage>().RunNumber(RewType.Red, a, WalletCtro.walletData.money);
        }
        else if (r.type == RewType.Star)
        {
            var a = playData.starNum;
            playData.starNum += (int)r.num;
            UIManager.Instance.GetBase<MainPage>().RunNumber(RewType.Star, a, playData.starNum);
            EventSystem.Broadcast(EventID.TASK_STAR_COIN_CHANGED);
            EventSystem.Broadcast(EventID.CUSTOMER_ORDER_STAR_COIN_SEND);
        }
        else if (r.type == RewType.Pig)
        {
            // The pig counter shows deposit plus sendGold, but only deposit grows here.
            var a = PiggyBankData.Instance.pigData.deposit+ PiggyBankData.Instance.pigData.sendGold;
            PiggyBankData.Instance.pigData.deposit += (int)r.num;
            PiggyBankData.Instance.SaveData();
            UIManager.Instance.GetBase<MainPage>().RunNumber(RewType.Pig, a, PiggyBankData.Instance.pigData.deposit + PiggyBankData.Instance.pigData.sendGold);
            // The piggy bank popup opens once: only on the first login, after the guide, before
            // firIn is set, and when the pig total goes over 3000. For example, a deposit of 2900
            // plus a 200 reward gives 3100 and opens it. firIn is saved at once so the popup does
            // not open again.
            if (CenterManager.centerData.loginTimes == 1 && GuideCtro.guideData.isGuided && PiggyBankData.Instance.pigData.firIn == false && (PiggyBankData.Instance.pigData.deposit+ PiggyBankData.Instance.pigData.sendGold) > 3000)
            {
                PiggyBankData.Instance.pigData.firIn = true;
                PiggyBankData.Instance.SaveData();
                UIManager.Instance.Show<PiggyBankUI>();
            }
        }
        else if (r.type == RewType.Veg)
        {
            //播放数字动画
            EventSystem.Broadcast(EventID.VEG_CHANGE_NUM);
        }
        // Runs for every reward type, including those that changed no playData field.
        SavePlayData();
    }

    //解锁或购买菜品
    public void VegChangeData()
    {
        CSingleton<GameManager>.Instance.RefreshCustomerDic();
        CSingleton<GameManager>.Instance.RefreshVegDic();
        CSingleton<GameManager>.Instance.RefreshFoodDic();
    }

    public string GetVegHigh()
    {
        List<string> randList = new List<string>();
        foreach (var tVeg in playData.vegDic)
        {
            if (!tVeg.Value.isLock)
            {
                randList.Add(tVeg.Value.vegId);
            }
        }
        // Random.Range with ints excludes the upper bound, so each unlocked id is equally likely.
        // At least one vegetable must be unlocked for the index to exist.
        return randList[UnityEngine.Random.Range(0, randList.Count)];
    }
}
