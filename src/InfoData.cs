/*
 * Row types for the static tables, each filled by Data.CopyValue from a JSON row whose keys match
 * the public field names. ItemInfoData adds a held count that asks Profile.GetItemNumber with a
 * category and the row's id. AwardInfoData exposes its item triple through IAward for the award,
 * goods, chest, drop-group and devil-store rows. BuffEffectInfoData does not derive from Data, so
 * CopyValue does not fill it as a nested field.
 */
using System.Collections.Generic;

/* 
 * 静态表数据
 */
public class ItemInfoData : Data
{
    public int id;
    public string name;
    public string icon;
    public int star;
    public string desc;

    public string GetDesc()
    {
        return desc;
    }

    /// <summary>
    /// How many of this entry the player holds.
    /// </summary>
    protected int GetNumber(int category)
    {
        return Profile.Instance.GetItemNumber(category, id);
    }
}

public class EquipInfoData : ItemInfoData
{
    public int GetNumber()
    {
        return GetNumber(UserItemDataBase.CATEGORY_EQUIP);
    }
}

public class HeroInfoData : ItemInfoData
{
    /// <summary>
    /// How many of this hero the player has among the heroes.
    /// </summary>
    public int GetNumber()
    {
        // Heroes are counted as separate entries, one per copy held, not read from an item count.
        return Profile.Instance.heroes.FindAll(hero => hero.heroId == id).Count;
    }
}

public class SkillInfoData : ItemInfoData
{
    public int level;
    public int nextId;
    public int baseId;
    public int job;
    public int attackElement;

    public string GetName()
    {
        return name;
    }

    public int GetStar()
    {
        return star;
    }

    public string GetIcon()
    {
        return icon;
    }

    public int GetAttackElement()
    {
        return attackElement;
    }

    public int GetNumber()
    {
        return GetNumber(UserItemDataBase.CATEGORY_SKILL);
    }
}

public class SpecialItemInfoData : ItemInfoData
{
    public int itemType;
    public int itemId;
}

public class CostInfoData : Data
{
    public int id;
    public int costNum;
}

public class StageInfoData : Data
{
    public int id;
    public string name;
}

/// <summary>
/// Has the same columns as StageInfoData; only the table it is loaded from differs.
/// </summary>
public class TowerInfoData : StageInfoData
{
}

/// <summary>
/// A row that gives an item: itemType, itemId, itemNum.
/// </summary>
public class AwardInfoData : Data, IAward
{
    public int id;
    public int itemType;
    public int itemId;
    public int itemNum;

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
}

public class ChestInfoData : AwardInfoData
{
    public int chestId;
}

public class GoodsInfoData : AwardInfoData
{
    public int saleType;
    public int buyType;
    public string icon;
    public int price;

    public UserItemData GetItem(int num)
    {
        return UserItemData.CreateFrom(this, num);
    }
}

public class DropGroupInfoData : AwardInfoData
{
    public int dropGroupId;

    /// <summary>
    /// The rows of that drop group in table order.
    /// </summary>
    public static List<DropGroupInfoData> GetByDropGroupId(int id)
    {
        List<DropGroupInfoData> l = new List<DropGroupInfoData>();
        // Scans every drop-group row on each call; an unknown id gives an empty list, not null.
        foreach (DropGroupInfoData d in StaticData.Instance.DropGroupInfoDataDictionary.Values)
        {
            if (d.dropGroupId == id)
                l.Add(d);
        }
        return l;
    }
}

public class DevilStoreInfoData : AwardInfoData
{
    public int price;
    public int buyType;
}

public class HeroRelationshipInfoData : Data
{
    public int id;
    public int heroId;
    public int itemType;
    public int itemId;

    public bool IsSkill()
    {
        // True when this relationship points at a skill rather than another item category.
        return itemType == UserItemDataBase.CATEGORY_SKILL;
    }
}

public class BuffEffectInfoData
{
    public float percent;
    public int effect;
}
