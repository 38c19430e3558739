/*
 * Represents a mystery-shop slot for the package UI. The two-argument constructor stores the goods
 * id and status and immediately looks up the goods entry and its matching special item. The
 * parameterless constructor does neither, which leaves goodsInfo and spItemInfo null for the
 * getters that read them.
 */
using UnityEngine;

/* 
 * 用户神秘商店物品数据
 */
public class UserMysteryData : UserMysteryDataBase, IPackageData
{
    public int goods_id;
    public int status;

    public GoodsInfoData goodsInfo;
    public SpecialItemInfoData spItemInfo;
    static int lastUpdateTime;

    public UserMysteryData()
    {
    }

    public UserMysteryData(int id, int s)
    {
        goods_id = id;
        status = s;
        // lastUpdateTime is static, so each construction overwrites one value shared by all
        // instances.
        lastUpdateTime = lastModify;
        GetInfo();
    }

    // 获得商店信息
    void GetInfo()
    {
        goodsInfo = StaticData.Instance.GoodsInfoDataDictionary[goods_id];
        // The goods' buyType is looked up as a user-category itemId and mapped to the special-item
        // row id used as the dictionary key.
        spItemInfo = StaticData.Instance.SpecialItemInfoDictionary[GetSpecialItemID(goodsInfo.buyType)];
    }

    public string GetName()
    {
        return UserItemData.CreateFrom(goodsInfo).GetName();
    }

    public string GetDesc()
    {
        return string.Empty;
    }

    public string GetIcon()
    {
        return goodsInfo.icon;
    }

    public string GetCrossIcon()
    {
        // Picks one of the first four Const.CROSS_BADGES entries by badge currency; any other
        // currency gives an empty string.
        if (spItemInfo.itemId == UserItemDataBase.USER_IBADGE)
        {
            return Const.CROSS_BADGES[0];
        }
        else if (spItemInfo.itemId == UserItemDataBase.USER_CBADGE)
        {
            return Const.CROSS_BADGES[1];
        }
        else if (spItemInfo.itemId == UserItemDataBase.USER_SBADGE)
        {
            return Const.CROSS_BADGES[2];
        }
        else if (spItemInfo.itemId == UserItemDataBase.USER_GBADGE)
        {
            return Const.CROSS_BADGES[3];
        }
        return string.Empty;
    }

    public int GetStar()
    {
        return goodsInfo.GetItem(1).GetStar();
    }

    public int GetID()
    {
        return 0;
    }
    public int GetNumber()
    {
        // Reports the goods price as the package number, not an owned amount.
        return goodsInfo.price;
    }

    /// <summary>
    /// 根据物品ID得到物品的Item ID
    /// </summary>
    /// <returns>The special item I.</returns>
    /// <param name="itemID">Item I.</param>
    private int GetSpecialItemID(int itemID)
    {
        // Scans every special item linearly; the first user-category row with a matching itemId
        // wins, and 0 is returned with a warning when none matches.
        foreach (SpecialItemInfoData p in StaticData.Instance.SpecialItemInfoDictionary.Values)
        {
            if (p.itemId == itemID && p.itemType == UserItemDataBase.CATEGORY_USER)
                return p.id;
        }
        Debug.LogWarning("GetSpecialItemID is error!");
        return 0;
    }

    public bool IsNew(){
        return false;
    }
}
