/*
 * Wraps an owned skill: display data come from the skill table entry for skillId, while id is the
 * instance id reported to the package UI. It answers upgrade questions from the table's nextId and
 * finds the owning hero through the profile. It also scores the skill for a given hero by star,
 * strength level, job and hero relationships.
 */
using UnityEngine;
using System.Collections.Generic;

/* 
 * 用户技能
 */
public class UserSkillData : UserSkillDataBase, IPackageData, IStrengthData
{
    public bool isNew;

    #region IPackageData implementation

    public string GetName()
    {
        return GetInfo().GetName();
    }

    public int GetStar()
    {
        return GetInfo().GetStar();
    }

    public int GetID()
    {
        return id;
    }

    public string GetIcon()
    {
        return GetInfo().GetIcon();
    }

    public string GetDesc()
    {
        return GetInfo().GetDesc();
    }

    public int GetNumber()
    {
        return 0;
    }
    public bool IsNew()
    {
        return this.isNew;
    }

    #endregion


    #region new static method here
    /// <summary>
    /// Gets the specific info data.
    /// </summary>
    /// <returns>The specific info.</returns>
    /// <param name="skillID">Skill I.</param>
    public static SkillInfoData GetSpecificInfo(int skillID)
    {
        return StaticData.Instance.SkillInfoDataDictionary[skillID];
    }
    #endregion

    /// <summary>
    /// 获取技能
    /// </summary>
    /// <returns>The info.</returns>
    public SkillInfoData GetInfo()
    {
        return StaticData.Instance.SkillInfoDataDictionary[skillId];
    }

    public int GetPrice()
    {
        // Cost rows are keyed by star plus 10, so a 3-star skill reads cost row 13.
        int id = this.GetStar() + 11 - 1;
        return StaticData.Instance.CostInfoDataDictionary[id].costNum;
    }

    #region IStrengthData implementation
    /// <summary>
    /// The strength level is the table level of the current skill id, and the setters below are
    /// empty, so level and offset cannot be changed through this interface.
    /// </summary>
    public int GetStrLevel()
    {
        return GetInfo().level;
    }

    public void SetStrLevel(int v)
    {
    }

    public int GetStrOffest()
    {
        return strOffset;
    }

    public void SetStrOffset(int v)
    {
    }

    #endregion

    public Profile GetRoot()
    {
        return root != null ? root as Profile : Profile.Instance;
    }

    /// <summary>
    /// 技能是否满级
    /// </summary>
    /// <returns><c>true</c>, if able to raise star was ised, <c>false</c> otherwise.</returns>
    public bool IsAbleToRaiseStar()
    {
        // Star raising needs the level chain to have ended (nextId is 0) and the star not to equal
        // Const.TOP_STAR.
        return (GetInfo().nextId == 0 && !(this.GetStar() == Const.TOP_STAR));
    }

    /// <summary>
    /// 技能是否可以继续升级
    /// </summary>
    /// <returns><c>true</c>, if to strength was abled, <c>false</c> otherwise.</returns>
    public bool IsAbleToStrength()
    {
        // A nonzero nextId means the table holds a further level.
        return (GetInfo().nextId == 0 ? false : true);
    }

    /// <summary>
    /// 技能主人
    /// </summary>
    /// <returns>This instance.</returns>
    public UserHeroData GetHost()
    {
        // A heroId of 0 means no owner, so no profile lookup is done.
        if (heroId == 0)
        {
            return null;
        }
        return GetRoot().GetHeroById(this.heroId);
    }

    public void ClearNewTag()
    {
        if (isNew)
        {
            isNew = false;
            Profile.Instance.newSkillCount--;
        }
    }
    //hero关系中有此技能
    public bool IsInRelation(UserHeroData hero)
    {
        if (hero == null)
        {
            return false;
        }

        List<HeroRelationshipInfoData> r = hero.GetHeroRelationships(true);
        return IsInRelation(r);
    }

    public bool IsInRelation(List<HeroRelationshipInfoData> heroRelationships)
    {
        if (heroRelationships == null) return false;
        foreach (HeroRelationshipInfoData heroRelationship in heroRelationships)
        {
            // Relationship items are compared against the skill's baseId, not its skillId.
            if (heroRelationship.IsSkill() && heroRelationship.itemId == GetInfo().baseId)
                return true;
        }
        return false;
    }
    //技能权重
    public int GetSkillWeight(UserHeroData hero)
    {
        // Base weight doubles per star and grows 10% per strength level, scaled by 0.9 for job 0
        // and 1.1 otherwise. For example, star 3, level 0, job 0 gives 0.625*4*1*0.9 = 2.25, about
        // 2250 after scaling. A relationship adds 10*star-40, so a related 5-star skill gains 10
        // and a related 3-star one loses 10.
        float weight = 0.625f * Mathf.Pow(2, GetStar() - 1) * (1 + 0.1f * GetStrLevel())
                       * (GetInfo().job == 0 ? 0.9f : 1.1f) + (IsInRelation(hero) ? 10 * GetStar() - 40 : 0);
        return Mathf.FloorToInt(weight * 1000);
    }
}
