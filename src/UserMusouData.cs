/*
 * Wraps a user's musou skill for the package view, taking name, star, icon and description from
 * the skill table entry keyed by skillId. It keeps two separate new flags: isNewInPackage feeds
 * the profile's newMusouCount, and isNew feeds the collection info.
 */
using UnityEngine;

/* 
 * 用户无双
 */
public class UserMusouData : UserMusouDataBase, IPackageData
{
    public bool isNewInPackage;

    #region IPackageData implementation

    public string GetName()
    {
        return GetInfo().GetName();
    }

    public int GetStar()
    {
        return GetInfo().GetStar();
    }

    public string GetIcon()
    {
        return GetInfo().GetIcon();
    }

    public int GetID()
    {
        return skillId;
    }

    public int GetNumber()
    {
        return 0;
    }

    public string GetDesc()
    {
        return GetInfo().GetDesc();
    }
    public bool IsNew()
    {
        return isNewInPackage;
    }

    #endregion


    public Profile GetRoot()
    {
        // A set root is cast with as, so a root that is not a Profile yields null rather than the
        // global instance.
        return root != null ? root as Profile : Profile.Instance;
    }

    public SkillInfoData GetInfo()
    {
        return StaticData.Instance.SkillInfoDataDictionary[skillId];
    }

    public int GetAttackElement()
    {
        return GetInfo().GetAttackElement();
    }

    public bool IsInFormation(UserFormationData formation)
    {
        return formation.musouSkill == skillId;
    }
    //当前被装备
    public bool IsInFormation()
    {
        // Returns true if any formation of the owning profile names this skill as its musou skill.
        foreach (UserFormationData formation in GetRoot().userFormation)
        {
            if (IsInFormation(formation))
                return true;
        }
        return false;
    }

    public void ClearNewTag()
    {
        // The guard keeps the counter from being decremented twice for one skill.
        if (isNewInPackage)
        {
            isNewInPackage = false;
            Profile.Instance.newMusouCount--;
        }
    }

    public void ClearNewTagInCollection()
    {
        if (isNew == 1)
        {
            isNew = 0;
            // Guarded by the flag, so the collection removal runs once per new mark.
            GetRoot().RemoveCollectionInfo(ItemType.TMusou);
        }
    }
}
