/*
 * Loads every config table the way start-up does, then checks that the global keys, crops,
 * equipment and other ids used by the code are present. StaticData is built new here, and
 * ConfigMgr.Instance must exist after loading.
 */
using System.Linq;
using EasyExcelGenerated;
using Xunit;

/// <summary>The config tables: every one loads as start-up reads it, and the ids the code names are there.</summary>
public class TableTests
{
    [Fact]
    public void EveryTableLoadsAndHoldsTheIdsTheCodeNames()
    {
        StaticData data = new StaticData();
        data.InitInfo();
        Assert.NotNull(ConfigMgr.Instance);
        // Each of these global keys must hold a non-empty value.
        foreach (string id in new[] { "UPVEG_MAX", "PAORED_MAX", "VEGNOR_RATE", "UPFOOD_MAX", "MAX_SELL", "MAX_STAND_RED", "STAND_RED_NUM",
                     "RUBBISHCRE_STAR", "RUBBISH_MAX", "FOODRED_TIME", "ATTENUATION", "CLICK_NUM" })
            Assert.NotEmpty(data.GetGlobal(id));
        // These keys hold lists, which need at least two entries.
        foreach (string id in new[] { "CUSRED_PRO", "FOOD_TALK_ICON", "RUBBISH_PRO", "CLICK_RANGE" })
            Assert.True(data.GetGlobal(id).Length >= 2, id);
        foreach (string veg in new[] { "1", "18", "29" })
        {
            Assert.NotNull(data.GetInfo<VegConfig>(veg));
            // Upgrade ids join the crop id and level 1, for example 18_1.
            Assert.NotNull(data.GetInfo<UpVegConfig>(veg + "_1"));
            // The food found by crop id must be the same object the food table returns for that
            // food's id.
            Assert.Same(data.foodDicByVid[veg], data.GetInfo<FoodConfig>(data.foodDicByVid[veg].Id));
        }
        var equips = data.GetInfoList<EquipConfig>();
        // Equipment ids must run 1, 2, 3 … count, in order and without gaps.
        Assert.Equal(Enumerable.Range(1, equips.Count), equips.Select(e => e.Id));
        Assert.NotNull(data.GetInfo<EquipConfig>(57));
        Assert.NotNull(data.GetInfo<EquipConfig>(82));
        Assert.True(data.GetInfoList<OnLineConfig>().Count >= 5);
        // Sign-in group 1 has 7 entries.
        Assert.Equal(7, data.signDic[1].Count);
        Assert.True(data.ecpmDic.ContainsKey(1));
        Assert.NotNull(data.GetInfo<OrderConfig>(1));
        Assert.NotNull(data.GetInfo<TaskConfig>(1));
        Assert.NotNull(data.GetInfo<DogConfig>(0));
        Assert.NotNull(data.GetInfo<StarRedConfig>(1));
        Assert.NotNull(data.GetInfo<GoldRedConfig>(1));
        Assert.NotNull(data.GetInfo<TipsConfig>((int)DMType.Steal));
        Assert.NotNull(data.GetInfo<TipsConfig>((int)DMType.Buy));
        // An unknown id gives null rather than throwing.
        Assert.Null(data.GetInfo<VegConfig>("no such crop"));
    }
}
