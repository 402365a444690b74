/*
 * Loads Unity sprite atlases from Resources once per atlas type and caches them, so that sprite
 * lookups read from a dictionary instead of loading again. Init should run before GetSprite is
 * used for any of its listed types; otherwise the lookup logs an error and returns null.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.U2D;

/// <summary>
/// 图集管理器
/// </summary>
public class AtlasManager : CSingleton<AtlasManager>
{
    /// <summary>
    /// Holds only the atlases that actually loaded, because a missing resource adds no entry.
    /// </summary>
    private Dictionary<AtlasType, SpriteAtlas> spriteAtlasDic = new Dictionary<AtlasType, SpriteAtlas>();

    public void Init()
    {
        LoadAtlas(AtlasType.Equip);
        LoadAtlas(AtlasType.SignInPanel);
        LoadAtlas(AtlasType.TempUI);
        LoadAtlas(AtlasType.Veg);
        LoadAtlas(AtlasType.Assist);
        LoadAtlas(AtlasType.Customer);
        LoadAtlas(AtlasType.Food);
        LoadAtlas(AtlasType.Main);
        LoadAtlas(AtlasType.Common);
        LoadAtlas(AtlasType.Fruits);
    }

    /// <summary>
    /// 加载图集
    /// </summary>
    /// <param name="type"></param>
    public void LoadAtlas(AtlasType type)
    {
        // Skipping known types lets Init or LoadAtlas be called again without Dictionary.Add
        // throwing on a duplicate key.
        if (spriteAtlasDic.ContainsKey(type)) return;
        // The path comes from the enum name, so AtlasType.Veg loads "Atlas/Veg".
        SpriteAtlas tempAtlas = Resources.Load<SpriteAtlas>("Atlas" + "/" + type);
        if (tempAtlas != null)
        {
            spriteAtlasDic.Add(type, tempAtlas);
        }
    }

    /// <summary>
    /// 获取精灵
    /// </summary>
    /// <param name="type"></param>
    /// <param name="name"></param>
    /// <returns></returns>
    public Sprite GetSprite(AtlasType type, string name)
    {
        Sprite tempSp = null;
        if (spriteAtlasDic.ContainsKey(type))
        {
            tempSp = spriteAtlasDic.TryGet(type).GetSprite(name);
            if (tempSp == null)
            {
                Debug.LogError("没有找到这个精灵" + ":" + name);
            }
        }
        else
        {
            Debug.LogError("没有找到这个精灵图集" + ":" + type);
        }
        return tempSp;
    }
}
