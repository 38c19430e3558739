/* 
 * 用户数据基类（服务器字段）
 */
public class UserItemDataBase : Data
{
    public const int CATEGORY_EQUIP = 1;
    public const int CATEGORY_HERO = 2;
    public const int CATEGORY_HERO_MAX = 3;
    public const int CATEGORY_SKILL = 4;
    public const int CATEGORY_PROP = 5;
    public const int CATEGORY_CHEST = 6;
    public const int CATEGORY_USER = 7;
    public const int CATEGORY_SPEEQUIP = 8;
    public const int CATEGORY_SPESKILL = 9;

    /// <summary>
    /// USER_* reuses the values 1 to 9 of the CATEGORY_* list and goes on to 12, so a bare number
    /// means nothing until you know which list it is from.
    /// </summary>
    public const int USER_GOLD = 1;
    public const int USER_CASH = 2;
    public const int USER_FRIENDSHIP = 3;
    public const int USER_SPIRIT = 4;
    public const int USER_EXP = 5;
    public const int USER_ENERGY = 6;
    public const int USER_ENERGY_FULL = 7;
    public const int USER_SWEEP_PROP = 8;
    public const int USER_IBADGE = 9;
    public const int USER_CBADGE = 10;
    public const int USER_SBADGE = 11;
    public const int USER_GBADGE = 12;

    /// <summary>
    /// Plain public ints with no checks: itemType is not bound to the constants above, and itemNum
    /// may be zero or negative.
    /// </summary>
    public int itemType;
    public int itemId;
    public int itemNum;
}

public class UserSkillDataBase : Data
{
    public int id;
    public int skillId;
    public int heroId;
    public int strOffset;
}

public class UserStageDataBase : Data
{
    public int stageId;
    public string award_1;
    public string award_2;
    public string award_3;
}

public class UserTowerDataBase : Data
{
    public const int TIME_OVER = 3600;
    public const int FIGHT_NUM = 3;

    public string towerAward;
    public string award;
    public int updateTime;
    public int fightNum;
    public int curTowerLevel;
}

public class UserLimitGoodsDataBase : Data
{
    public int goodsId;
    public int limitType;
    public int number;
    public int lastModify;
}

public class UserMysteryDataBase : Data
{
    public int lastModify;
}

/// <summary>
/// Carries the same itemType, itemId and itemNum fields as UserItemDataBase but does not inherit
/// from it, so it cannot be passed where that type is expected.
/// </summary>
public class UserMailDataBase : Data
{
    public int createTime;
    public int itemType;
    public int itemId;
    public int itemNum;
}

public class UserMusouDataBase : Data
{
    public int skillId;
    public int isNew;
}

public class UserSlaveDataBase : Data
{
    public string userName;
    public int heroId;
    public int vipLevel;
    public int totalRecharge;
    public int godshipLevel;
    public int userId;
}

/// <summary>
/// Inherits every UserSlaveDataBase field, so a master record can be used wherever a slave record
/// is expected; it adds two award strings.
/// </summary>
public class UserMasterDataBase : UserSlaveDataBase
{
    public string awards;
    public string sendAwards;
}

/// <summary>
/// This class and the four below it declare no fields of their own; whatever they carry comes from
/// Data.
/// </summary>
public class ZombieDataBase : Data
{
}

public class UserRefreshHeroDataBase : Data
{
}

public class UserTreasureDataBase : Data
{
}

public class UserLimitDataBase : Data
{
}

public class UserMusouConditionDataBase : Data
{
}
