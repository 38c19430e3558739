/*
 * Player state, built once by Load from the Data/Profile text asset through Data.SetData and
 * shared through Instance. Load also passes the profile's serverTime to TimeUtil, which counts
 * game time from it. Gold and cash counts come from user, and every other count from the items
 * list. CheckPrice relies on those counts, and getAward adds rewards to the same places and can
 * show a tip.
 */
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

/* 
 * 玩家数据，由 Data/Profile.json 读入
 */
public class Profile : Data
{
    public static Profile Instance;

    public int serverTime;
    public string actConf;
    public int newSkillCount;
    public int newMusouCount;
    public UserData user;
    public UserAstralData ua;
    public UserDevilStoreData userDevilStore;
    public UserTowerData userTower;
    public List<UserFormationData> userFormation = new List<UserFormationData>();
    public List<UserHeroData> heroes = new List<UserHeroData>();
    public List<UserItemData> items = new List<UserItemData>();
    public List<UserFriendData> friends = new List<UserFriendData>();
    public List<ItemType> collectionInfo = new List<ItemType>();

    public static void Load()
    {
        Instance = new Profile();
        Instance.SetData(JSONNode.Parse((Assets.Load("Data/Profile") as TextAsset).text));
        TimeUtil.serverTime = Instance.serverTime;
    }

    public UserHeroData GetHeroById(int id)
    {
        return heroes.Find(hero => hero.id == id);
    }

    public void RemoveCollectionInfo(ItemType type)
    {
        collectionInfo.Remove(type);
    }

    public UserItemData GetItem(int type, int id)
    {
        // Returns the first entry matching both type and id, or null if none does.
        return items.Find(item => item.itemType == type && item.itemId == id);
    }

    /// <summary>
    /// Gold and cash come from user; every other item from the held items, 0 when not held.
    /// </summary>
    public int GetItemNumber(int type, int id)
    {
        // Gold and cash live on user, not in items, so they are checked before the list lookup.
        if (type == UserItemDataBase.CATEGORY_USER && id == UserItemDataBase.USER_GOLD)
            return user.gold;
        if (type == UserItemDataBase.CATEGORY_USER && id == UserItemDataBase.USER_CASH)
            return user.cash;
        UserItemData item = GetItem(type, id);
        return item == null ? 0 : item.itemNum;
    }

    public UserItemData GetDevilTool()
    {
        return GetItem(UserItemDataBase.CATEGORY_PROP, UserDevilStoreDataBase.DEVIL_TOOL);
    }

    public int GetDevilToolNumber()
    {
        return GetItemNumber(UserItemDataBase.CATEGORY_PROP, UserDevilStoreDataBase.DEVIL_TOOL);
    }

    /// <summary>
    /// Short of cash, the charge prompt opens unless silent is set.
    /// </summary>
    public bool CheckPrice(int type, int id, int num, bool silent)
    {
        // Example: holding 50 cash and asking for 80 fails. Only a cash shortfall opens the
        // prompt; any other item just returns false.
        if (GetItemNumber(type, id) >= num)
            return true;
        if (!silent && type == UserItemDataBase.CATEGORY_USER && id == UserItemDataBase.USER_CASH)
            ChargePopUI(id);
        return false;
    }

    public void ChargePopUI(int type)
    {
        // The prompt's text key is "ChargePop" followed by the id that was passed in.
        UIManager.Open<PopUpUI>().SetPopUI(Localization.Get("ChargePop" + type));
    }

    public void getAward(UserItemData award, bool show)
    {
        // held is looked up before the branch but used only for items that are neither gold nor
        // diamond. Holding 3 and receiving 2 leaves 5; with nothing held, a new entry is appended.
        UserItemData held = GetItem(award.itemType, award.itemId);
        if (award.IsGold())
            user.AddGold(award.itemNum);
        else if (award.IsDiamond())
            user.AddCash(award.itemNum);
        else if (held != null)
            held.itemNum += award.itemNum;
        else
            items.Add(UserItemData.CreateFrom(award.itemType, award.itemId, award.itemNum));

        // The tip formats the GetAward text with the award's name as {0}.
        if (show)
            AwardTipsManager.instance.showTips(string.Format(Localization.Get("GetAward"), award.GetName()));
    }
}
