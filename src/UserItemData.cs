/*
 * Represents an item reward as a type, id and count, and resolves its display name, icon, star,
 * description and number by item category. Equipment, heroes and skills read their own static
 * tables, while chests, user currencies and props read the shared special-item table through
 * StaticData. Items travel as type_id_num strings, parsed by CreateFrom and written by To_String,
 * and Pack merges lists by type and id. The same fields back the IAward interface, so an item can
 * be turned into another item or handed to the profile as an award.
 */
using UnityEngine;
using System.Collections.Generic;

/* 
 * 用户道具（英雄数据、装备数据）
 */
public class UserItemData : UserItemDataBase,IAward,IPackageData
{
    /// <summary>
    /// Inclusive upper bounds of the five gold icon tiers chosen by GetGoldIconIndex.
    /// </summary>
    private const int goldIconNumber1 = 2000;
    private const int goldIconNumber2 = 4000;
    private const int goldIconNumber3 = 10000;
    private const int goldIconNumber4 = 20000;
    private string goldIconName = "GOD_st_gold_";

    public static List<UserItemData> Pack(List<UserItemData> list)
    {
        List<UserItemData> packedList = new List<UserItemData>();
        foreach (UserItemData itemData in list)
        {
            bool packed = false;
            foreach (UserItemData packedItemData in packedList)
            {
                // The first item of each type and id pair goes into the result itself, not a copy,
                // so later counts are added into that object and the caller's item changes too.
                // For example, [gold 100, gold 50] gives one item of 150, which is the input's
                // first item; first-seen order is kept.
                if (itemData.itemType == packedItemData.itemType && itemData.itemId == packedItemData.itemId)
                {
                    packedItemData.itemNum += itemData.itemNum;
                    packed = true;
                    break;
                }
            }
            if (!packed)
                packedList.Add(itemData);
        }
        return packedList;
    }

    public static UserItemData CreateFrom(string v)
    {
        if (string.IsNullOrEmpty(v))
            return null;

        // For example, "3_101_5" gives type 3, id 101, count 5. Fewer than three parts throws
        // IndexOutOfRangeException, and non-numeric parts throw FormatException.
        string[] arr = v.Split('_');
        return UserItemData.CreateFrom(int.Parse(arr[0]), int.Parse(arr[1]), int.Parse(arr[2]));
    }

    public string To_String()
    {
        // Writes the same type_id_num layout that CreateFrom(string) parses.
        return itemType + "_" + itemId + "_" + itemNum;
    }

    public static UserItemData CreateFrom(IAward v, int num = 1)
    {
        // The award's count is multiplied by num, so an award of 5 with num 3 gives 15.
        return UserItemData.CreateFrom(v.GetItemType(), v.GetItemId(), v.GetItemNum() * num);
    }

    public static UserItemData CreateFrom(int itemType, int itemId, int itemNum)
    {
        return new UserItemData { itemType = itemType, itemId = itemId, itemNum = itemNum};
    }
    public static List<UserItemData> GetByDropGroupId(int id)
    {
        List<UserItemData> l = new List<UserItemData>();
        List<DropGroupInfoData> dl = DropGroupInfoData.GetByDropGroupId(id);
        foreach (DropGroupInfoData d in dl)
        {
            // Each drop row goes through the IAward overload with the default multiplier of 1.
            l.Add(UserItemData.CreateFrom(d));
        }
        return l;
    }

    public bool IsEmpty()
    {
        // An id of 0 marks an empty item, whatever its type or count.
        return itemId == 0;
    }

    #region IPackageData implementation
    public string GetName()
    {
        // Equipment, hero and skill names get an xN suffix only when the count is above 1, while
        // props and generic special items always show it.
        if (itemType == CATEGORY_EQUIP)
        {
            return getEquip().name + (itemNum > 1 ? "x" + itemNum.ToString() : string.Empty);
        }
        else if (itemType == CATEGORY_HERO)
        {
            return getHero().name + (itemNum > 1 ? "x" + itemNum.ToString() : string.Empty);
        }
        else if (itemType == CATEGORY_HERO_MAX)
        {
            return Localization.Get("GuideTip87") + getHero().name + (itemNum > 1 ? "X" + itemNum : string.Empty);
        }
        else if (itemType == CATEGORY_SKILL)
        {
            return getSkill().name + (itemNum > 1 ? "x" + itemNum.ToString() : string.Empty);
        }
        else if (itemType == CATEGORY_PROP)
        {
            return StaticData.Instance.GetSpecialItem(itemType, itemId).name + "x" + itemNum.ToString();
        }
        else if (itemType >= CATEGORY_CHEST)
        {
            // User currencies put the count before the name, the full-energy item shows the name
            // alone, and every other item in this branch uses name xN.
            if (itemType == CATEGORY_USER)
            {
                if (itemId == USER_GOLD || itemId == USER_CASH || itemId == USER_FRIENDSHIP
                    || itemId == USER_SPIRIT || itemId == USER_EXP)
                {
                    return itemNum.ToString() + StaticData.Instance.GetSpecialItem(itemType, itemId).name;
                }
            }
            if (itemType == CATEGORY_USER && itemId == USER_ENERGY_FULL)
                return StaticData.Instance.GetSpecialItem(itemType, itemId).name;
            
            return StaticData.Instance.GetSpecialItem(itemType, itemId).name + "x" + itemNum.ToString();
        }
        // Any category not matched above gets an empty name.
        return string.Empty;
    }

    public string GetIcon()
    {
        if (itemType == CATEGORY_EQUIP)
        {
            return getEquip().icon;
        }
        else if (itemType == CATEGORY_HERO)
        {
            return getHero().icon;
        }
        else if (itemType == CATEGORY_SKILL)
        {
            return getSkill().icon;
        }
        else if (itemType == CATEGORY_HERO_MAX)
        {
            return getHero().icon;
        }
        else if (itemType >= CATEGORY_CHEST || itemType == CATEGORY_PROP)
        {
            SpecialItemInfoData info = StaticData.Instance.GetSpecialItem(itemType, itemId);
            if (info != null)
                return info.icon;
        }
        return null;
    }

    public int GetStar()
    {
        if (itemType == CATEGORY_EQUIP)
            return getEquip().star;
        if (itemType == CATEGORY_HERO || itemType == CATEGORY_HERO_MAX)
            return getHero().star;
        if (itemType == CATEGORY_SKILL)
            return getSkill().star;
        // For the special equipment and special skill categories, the item id itself serves as the
        // star.
        if (itemType == CATEGORY_SPEEQUIP)
            return itemId;
        if (itemType == CATEGORY_SPESKILL)
            return itemId;
        return 0;
    }
    public int GetGoldStar()
    {
        // Gold maps its count to tiers 1 to 5, the listed currencies get a fixed 6, and other user
        // items get 0; every other category falls back to GetStar.
        if (itemType == CATEGORY_USER)
        {
            if (itemId == USER_GOLD)
            {
                return GetGoldIconIndex();
            }
            else if (itemId == USER_CASH || itemId == USER_ENERGY
                || itemId == USER_ENERGY_FULL || itemId == USER_SPIRIT
                || itemId == USER_SWEEP_PROP)
            {
                return 6;
            }
            else
                return 0;
        }
        return GetStar();
    }

    public string GetDesc()
    {
        if (itemType == CATEGORY_EQUIP)
            return getEquip().GetDesc();
        if (itemType == CATEGORY_HERO || itemType == CATEGORY_HERO_MAX)
            return getHero().GetDesc();
        if (itemType == CATEGORY_SKILL)
            return getSkill().GetDesc();
        if (itemType >= CATEGORY_CHEST)
        {
            SpecialItemInfoData info = StaticData.Instance.GetSpecialItem(itemType, itemId);
            return info.GetDesc();
        }
        return null;
    }

    public int GetNumber()
    {
        if (itemType == CATEGORY_EQUIP)
            return getEquip().GetNumber();
        if (itemType == CATEGORY_HERO)
            return getHero().GetNumber();
        if (itemType == CATEGORY_SKILL)
            return getSkill().GetNumber();
        // Equipment, heroes and skills report their table's number, user and prop items report the
        // held count, and HERO_MAX and all other categories report 0.
        if (itemType == CATEGORY_USER || itemType == CATEGORY_PROP)
            return itemNum;

        return 0;
    }
    #endregion

    public EquipInfoData getEquip()
    {
        // Each of these table getters returns null for other categories, which is why the callers
        // above test the category first.
        return itemType == CATEGORY_EQUIP ? StaticData.Instance.EquipInfoDataDictionary[itemId] : null;
    }
    //获取天神
    public HeroInfoData getHero()
    {
        return itemType == CATEGORY_HERO || itemType == CATEGORY_HERO_MAX ? StaticData.Instance.HeroInfoDataDictionary[itemId] : null;
    }

    public SkillInfoData getSkill()
    {
        return itemType == CATEGORY_SKILL ? StaticData.Instance.SkillInfoDataDictionary[itemId] : null;
    }

    #region IAward implementation

    public int GetID()
    {
        return this.itemId;
    }

    public void GetAward()
    {
        // Hands this item to the profile's award handling, with the second argument set to false.
        Profile.Instance.getAward(this, false);
    }
    #region IAward implementation

    public int GetItemType()
    {
        return itemType;
    }

    public int GetItemId()
    {
        return itemId;
    }
    public int GetItemNum()
    {
        return itemNum;
    }
    #endregion

    public bool IsNew()
    {
        return false;
    }
    #endregion

    public int GetGoldIconIndex()
    {
        int index = 0;
        // Bounds are inclusive: 2000 gives tier 1, 2001 gives 2, 15000 gives 4, 20001 gives 5, and
        // zero or negative counts give 1.
        if (itemNum <= goldIconNumber1)
        {
            index = 1;
        }
        else if (itemNum <= goldIconNumber2)
        {
            index = 2;
        }
        else if (itemNum <= goldIconNumber3)
        {
            index = 3;
        }
        else if (itemNum <= goldIconNumber4)
        {
            index = 4;
        }
        else
        {
            index = 5;
        }
        return index;
    }
    private string GetGoldIcon()
    {
        // The icon suffix is the tier plus one, so tier 1 uses suffix 2.
        return (goldIconName + (GetGoldIconIndex() + 1));
    }
    public bool IsGold()
    {
        return (itemType == CATEGORY_USER && itemId == USER_GOLD);
    }
    public bool IsDiamond()
    {
        return (itemType == CATEGORY_USER && itemId == USER_CASH);
    }
    public bool IsSweepCard()
    {
        return itemType == CATEGORY_USER && itemId == USER_SWEEP_PROP;
    }
    public bool IsSpirit()
    {
        return itemType == CATEGORY_USER && itemId == USER_SPIRIT;
    }
}
