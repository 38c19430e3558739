/*
 * Wraps a user's stage progress. GetAwards turns up to three award strings into items, skipping
 * null or empty ones, and the stage name comes from the stage table entry for stageId.
 */
using UnityEngine;
using System.Collections.Generic;

/* 
 * 用户冒险进度
 */
public class UserStageData : UserStageDataBase
{
    public int adventureID;
    public List<UserItemData> GetAwards()
    {
        List<UserItemData> l = new List<UserItemData>();
        if (!string.IsNullOrEmpty(award_1))
            l.Add(UserItemData.CreateFrom(award_1));
        if (!string.IsNullOrEmpty(award_2))
            l.Add(UserItemData.CreateFrom(award_2));
        if (!string.IsNullOrEmpty(award_3))
            l.Add(UserItemData.CreateFrom(award_3));
        return l;
    }

    public StageInfoData GetInfo()
    {
        return StaticData.Instance.StageInfoDataDictionary[stageId];
    }
    public string GetStageDesc()
    {
        return GetInfo().name;
    }
}
