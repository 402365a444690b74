using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The restaurant core: a guest walks the grid to the house, eats, pays and leaves.</summary>
public class RestaurantTests : InProcessGame
{
    [Fact]
    public void GuestReachesTheHouseEatsAndLeaves()
    {
        if (CSingleton<StaticData>.Instance.globalDic.Count == 0) CSingleton<StaticData>.Instance.InitInfo();
        MainPlayManager.playData = new MainPlay();
        MainPlayManager.playData.vegDic["1"] = new VegData("1", 5);
        CSingleton<GameManager>.Instance.takenOutVegDic["1"] = new VegData("1", 0);
        Customer guest = CustomerManager.Instance.CreateCustomer(CustomerType.Normal);
        var states = new List<CustomerState>();
        for (int frame = 0; frame < 60 * 40 && CustomerManager.Instance.customerList.Contains(guest); frame++)
        {
            EngineLoop.Step();
            if (states.Count == 0 || states[states.Count - 1] != guest.State) states.Add(guest.State);
        }
        Console.WriteLine(string.Join(",", states));
        Assert.Contains(CustomerState.House, states);
        Assert.True(states.IndexOf(CustomerState.House) < states.IndexOf(CustomerState.OverFood));
        Assert.DoesNotContain(guest, CustomerManager.Instance.customerList);
        Assert.True(MainPlayManager.playData.vegDic["1"].vegNum < 5);
    }
}
