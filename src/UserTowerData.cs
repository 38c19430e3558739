/*
 * Holds tower progress plus client-side UI flags. Timing helpers compare updateTime plus TIME_OVER
 * with the current time and the next day's start, and the fight count resets once updateTime falls
 * on an earlier day.
 */
using System;
using System.Collections.Generic;

/* 
* 用户神殿
* 
*/
public class UserTowerData : UserTowerDataBase
{
    public int selectedLevel; //选中的楼层
    public bool isUpdatedAchieve;  //是否已修改过当前achieve
    public bool isShowAwardList; //当前是否保存了奖励列表
    public bool ShowAwardListed;  //奖励列表是否显示过
    public List<string> awardStrList = new List<string>() ;

    public List<string> GetAwardList()
    {
        List<string> l = new List<string>(); 
        // Reads the profile's tower rather than this instance: its tower award string is split on
        // commas, then its awardStrList is appended.
        if (Profile.Instance.userTower.towerAward != null)
        {
            l = new List<string>(Profile.Instance.userTower.towerAward.Split(','));//每层通天神塔奖励
        }
        l.AddRange(Profile.Instance.userTower.awardStrList);
        return l;
    }
    //结束时间
    public int GetEndTime()
    {
        // The end time is capped at the next day boundary, whichever comes first.
        return Math.Min(updateTime + TIME_OVER, TimeUtil.GetNextDayInt());
    }

    public int GetEnableTimes()
    {
        if (TimeUtil.IsSameDay(updateTime))
        {
            return FIGHT_NUM - fightNum;
        }
        return FIGHT_NUM;
    }

    public int GetShowTimes()
    {
        int n = 0;
        // A still-running timer, meaning GetLastTime is above 0, counts as one extra shown
        // attempt.
        if (GetLastTime() > 0)
        {
            n++;
        }
        return GetEnableTimes() + n;
    }

    public int GetLastTime()
    {
        return Math.Max(updateTime + TIME_OVER - TimeUtil.GetNowInt(), 0);
    }

    public TowerInfoData GetInfo()
    {
        return StaticData.Instance.TowerInfoDataDictionary[curTowerLevel];
    }
    //奖励物品列表
    public List<UserItemData> getNextAwards()//下一层奖励
    {
        // Each '|'-separated piece must be a type_id_num string for CreateFrom; an empty award
        // splits into one empty piece and so adds a single null entry.
        string[] award_arrays = award.Split('|');
        List<UserItemData> awards = new List<UserItemData>();
        for (int j = 0; j < award_arrays.Length; j++)
        {
            awards.Add(UserItemData.CreateFrom(award_arrays[j]));
        }
        return awards;
    }

    public int getSelectedLevel()
    {
        // A selectedLevel of 0 means nothing is selected and falls back to level 1.
        if (this.selectedLevel != 0)
            return this.selectedLevel;
        return 1;
    }
}
