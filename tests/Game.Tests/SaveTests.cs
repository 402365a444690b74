/*
 * Runs modules in process, saves them, replaces their static data with empty objects, reloads with
 * ForChu or Load, and checks that the values came back. The guide and analytics test writes before
 * any reload. The withdrawal test reloads straight after the withdrawal, so only what was saved
 * can be read.
 */
using System;
using UnityEngine;
using Util;
using Xunit;

/// <summary>The modules' saves: what one run saves, the next run loads (in process, on a fresh save folder).</summary>
public class SaveTests : InProcessGame
{
    [Fact]
    public void ModulesSavedByOneRunAreLoadedByTheNext()
    {
        GuideCtro.Instance.ForChu();
        Assert.False(GuideCtro.guideData.isGuided);
        // A fresh guide save has one entry per GuideType value.
        Assert.Equal(Enum.GetValues(typeof(GuideType)).Length, GuideCtro.guideData.guideDic.Count);
        GuideCtro.guideData.guideIndex = 8;
        GuideCtro.guideData.guideDic[GuideType.Talk] = 3;
        GuideCtro.Save();
        // The same key twice must count 2 after the reload; the labeled key counts per label.
        UmengUtill.SaveUmeng("FirstEnterLoading");
        UmengUtill.SaveUmeng("FirstEnterLoading");
        UmengUtill.SaveUmeng("Page", "Wallet");

        // Empty objects drop the values in memory, so the asserts below see only what ForChu
        // loaded.
        GuideCtro.guideData = new GuideData();
        UmengUtill.umengSave = new UmengSave();
        GuideCtro.Instance.ForChu();
        Singleton<UmengUtill>.Instance.ForChu();
        Assert.Equal(8, GuideCtro.guideData.guideIndex);
        Assert.Equal(3, GuideCtro.guideData.guideDic[GuideType.Talk]);
        Assert.Equal(2, GuideCtro.guideData.openList.Count);
        Assert.Equal(2, UmengUtill.umengSave.umengKey["FirstEnterLoading"]);
        Assert.Equal(1, UmengUtill.umengSave.umengKeyLabel["Page"]["Wallet"]);
    }

    [Fact]
    public void WithdrawalIsRecordedAndTakenFromTheWallet()
    {
        // Loads first so the withdrawal works on the saved state.
        RedWithdrawData.Load();
        WalletCtro.walletData.money = 5000;
        RedWithdrawData.Instance.OnRedIconWD("w1", 0.3f);
        // Reloading before reading shows the record was saved, not just kept in memory.
        RedWithdrawData.Load();
        WithdrawRecord record = Assert.Single(RedWithdrawData.Instance.redData.records);
        Assert.Equal("w1", record.key);
        Assert.Equal(0.3f, record.money);
        Assert.Equal(1, RedWithdrawData.Instance.redData.withdrawTimes);
        Assert.Equal(0.3f, RedWithdrawData.Instance.redDayData.todayWithdrawRmb);
        // 5000 less 3000 leaves 2000 for a 0.3 withdrawal.
        Assert.Equal(2000, WalletCtro.walletData.money, 3);
    }
}
