/*
 * Holds the store's slots and reads or changes them by zero-based index into items, where a bad
 * index throws; GetDevilItemStatus combines the received flag, the StaticData price and the
 * FREE_CD wait into one state.
 */
using System.Collections.Generic;

/* 
 * 活动商店：每个格子一条（商品 id、进度、是否已领、上次免费的时间）
 */
public class UserDevilStoreDataBase : Data
{
    public const int REFRESH_COST = 21;
    public const int PROGRESS_1_COST = 22;
    public const int PROGRESS_2_COST = 23;
    public const int DEVIL_TOOL = 101;
    public const int FREE_CD = 1800;

    public int luck;
    public List<UserDevilItemData> items = new List<UserDevilItemData>();
}

public class UserDevilItemData : Data
{
    public int id;
    public int progress;
    public bool received;
    public int time;
}

public enum DevilItemStatus
{
    Got,
    Receiving,
    Free,
    Cost
}

public class UserDevilStoreData : UserDevilStoreDataBase
{
    /// <summary>
    /// Order decides ties: received wins over a met price. Example with price 100: progress 120
    /// gives Receiving; progress 40 stamped 2000 before now gives CD 1800 - 2000 = -200, so Free;
    /// stamped 500 before, CD 1300, so Cost.
    /// </summary>
    public DevilItemStatus GetDevilItemStatus(int index)
    {
        if (items[index].received)
            return DevilItemStatus.Got;
        if (items[index].progress >= GetDevilItemInfo(index).price)
            return DevilItemStatus.Receiving;
        if (GetDevilItemCD(index) <= 0)
            return DevilItemStatus.Free;
        return DevilItemStatus.Cost;
    }

    public DevilStoreInfoData GetDevilItemInfo(int index)
    {
        return StaticData.Instance.DevilStoreInfoDataDictionary[items[index].id];
    }

    public int GetDevilItemProgress(int index)
    {
        return items[index].progress;
    }

    /// <summary>
    /// Seconds left of the free step's cooldown; 0 or less once it is over.
    /// </summary>
    public int GetDevilItemCD(int index)
    {
        return items[index].time + FREE_CD - TimeUtil.GetNowInt();
    }

    public void AddDevilItemProgress(int index, int num)
    {
        items[index].progress += num;
    }

    /// <summary>
    /// Restarts the FREE_CD wait that GetDevilItemCD counts down.
    /// </summary>
    public void UpdateDevilItemRefreshTime(int index)
    {
        items[index].time = TimeUtil.GetNowInt();
    }

    public void DevilItemSetReceived(int index)
    {
        items[index].received = true;
    }
}
