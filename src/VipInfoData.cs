/*
 * Maps VIP points to levels using the static VIP table and reports progress within a level plus
 * per-level perks. The table is keyed by object but read with int indexes, so its keys must be
 * boxed ints from 0 to Count-1.
 */
using System.Collections.Generic;

/* 
 * VIP
 */
public class VipInfoData : VipInfoDataBase
{
    public static int GetLevel(int vipPoint)
    {
        Dictionary<object, VipInfoData> data = StaticData.Instance.VipInfoDictionary;
        for (int i = data.Count - 1; i >= 0; i--)
        {
            if (vipPoint >= data[i].vipPoint)
            {
                // The scan runs downward and returns the highest index whose threshold is met; for
                // example, thresholds 0, 100 and 500 with 350 points give level 1.
                return i;
            }
        }
        return 0;
    }
    //获取VIP level对应的礼包信息
    public List<ChestInfoData> GetChests()
    {
        List<ChestInfoData> awards = new List<ChestInfoData>();
        // Gathers every chest row whose chestId equals this level's vipGoods, in dictionary order.
        foreach (KeyValuePair<object, ChestInfoData> item in StaticData.Instance.ChestInfoDataDictionary)
        {
            if (item.Value.chestId == this.vipGoods)
            {
                awards.Add(item.Value);
            }
        }
        return awards;
    }

    public static int GetLevelExp(int vipPoint)
    {
        return GetLevelExp(vipPoint, GetLevel(vipPoint));
    }

    public static int GetLevelExp(int vipPoint, int level)
    {
        // The top level has no next threshold, so both progress helpers report 0 there.
        if (level >= GetMaxLevel())
        {
            return 0;
        }
        Dictionary<object, VipInfoData> data = StaticData.Instance.VipInfoDictionary;
        return vipPoint - data[level].vipPoint;
    }

    public static int GetLevelMaxExp(int level)
    {
        if (level >= GetMaxLevel())
        {
            return 0;
        }
        Dictionary<object, VipInfoData> data = StaticData.Instance.VipInfoDictionary;
        // For example, thresholds of 100 for level 1 and 500 for level 2 give 400 points needed to
        // clear level 1.
        return data[level + 1].vipPoint - data[level].vipPoint;
    }

    public static int GetSweepCard(int level)
    {
        // Unlike the progress helpers, these perk lookups still read the top level itself.
        if(level > GetMaxLevel()) return 0;
        Dictionary<object, VipInfoData> data = StaticData.Instance.VipInfoDictionary;
        return data[level].sweepTimes;
    }

    //divine time defined here:
    public static int GetZodiacCD(int level)
    {
        if(level > GetMaxLevel()) return 0;
        Dictionary<object, VipInfoData> data = StaticData.Instance.VipInfoDictionary;
        return data[level].zodiacCd;
    }

    public static int GetMaxLevel()
    {
        // The max level is the highest index, one less than the row count.
        return StaticData.Instance.VipInfoDictionary.Count - 1;
    }
}
