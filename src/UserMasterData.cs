/*
 * Holds a master's profile for friend lists and parses two comma-separated id strings into integer
 * lists. SetData copies the raw fields first and only then parses, because the parsers read awards
 * and sendAwards.
 */
using UnityEngine;
using System.Collections.Generic;

/* 
 * 用户师傅
 */
public class UserMasterData : UserMasterDataBase, IFriend
{
    public List<int> shareIds = new List<int>();
    public List<int> hasSendIds = new List<int>();

    private void setShareData()
    {
        string[] idstr = awards.Split(',');
        // An empty source splits into one empty element, which is skipped here; empty pieces
        // elsewhere, as in "3,,5" or a trailing comma, are skipped inside the loop.
        if (idstr.Length == 1 && idstr[0] == string.Empty)
            return;
        for (int i = 0; i < idstr.Length; i++)
        {
            if (idstr[i] != string.Empty)
                shareIds.Add(int.Parse(idstr[i]));
        }
    }

    private void setSendData()
    {
        string[] idstr = sendAwards.Split(',');
        if (idstr.Length == 1 && idstr[0] == string.Empty)
            return;
        for (int i = 0; i < idstr.Length; i++)
        {
            if (idstr[i] != string.Empty)
                hasSendIds.Add(int.Parse(idstr[i]));
        }
    }

    public void SetData(object data)
    {
        Data.CopyValue(data, this);
        // The lists are appended to and never cleared, so calling SetData again on the same object
        // adds the ids a second time.
        setShareData();
        setSendData();
    }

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
