using System;
using BayatGames.SaveGamePro;
using UnityEngine;
using WeChatStandIn;

public class LoadData
{
    public string name = "";
    // The avatar is a picture, not saved; the login service gives none, so it stays null.
    [NonSerialized] public Sprite icon;
    public string userId = "";
}

/// <summary>
/// The WeChat login done while the game loads. The profile is saved, so later runs reuse it;
/// MainPage.UpdateMes pushes it into WeChatContral when a name is stored.
/// </summary>
public class LoadCtro : MonoSingleton<LoadCtro>
{
    public static LoadData loadData = new LoadData();

    public void ForChu()
    {
        LoadData data = SaveGame.Load<LoadData>("LoadData.dat");
        if (data != null)
        {
            loadData = data;
        }
        if (string.IsNullOrEmpty(loadData.name))
        {
            var (name, userId) = WeChatService.Login();
            loadData.name = name ?? "";
            loadData.userId = userId ?? "";
            SaveGame.Save<LoadData>("LoadData.dat", loadData);
        }
    }
}
