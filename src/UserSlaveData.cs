/*
 * Exposes a disciple record through IFriend by returning its stored fields directly; the friend
 * level is godshipLevel and the friend id is userId.
 */
using UnityEngine;

/* 
 * 用户师徒
 */
public class UserSlaveData : UserSlaveDataBase, IFriend
{
    #region IFriend implementation
    public string GetName()
    {
        return userName;
    }
    public int GetHeroId()
    {
        return heroId;
    }
    public int GetVip()
    {
        return vipLevel;
    }
    public int GetRecharge()
    {
        return totalRecharge;
    }
    public int GetLevel()
    {
        return godshipLevel;
    }
    public int GetFriendId()
    {
    	return userId;
    }
    #endregion
}
