/*
 * Adds helpers to a mail record: newness measured against RpcGetusermail.preTime, creation time as
 * a DateTime, the attached item, and a friendship-item check.
 */
using UnityEngine;
using System;


public class UserMailData : UserMailDataBase
{
    public bool isNewMail()
    {
        return createTime > RpcGetusermail.preTime;
    }

    public DateTime GetCreateDateTime()
    {
        return TimeUtil.IntToDataTime(createTime);
    }

    public UserItemData getAward()
    {
        return UserItemData.CreateFrom(itemType, itemId, itemNum);
    }
    public bool isFriendShip()
    {
        return itemType == UserItemDataBase.CATEGORY_USER && itemId == UserItemDataBase.USER_FRIENDSHIP;
    }
}
