using System.Collections.Generic;

/* 
 * 用户天神
 */
public class UserHeroData : Data
{
    public int id;
    public int heroId;

    /// <summary>
    /// This hero's relation rows in table order; skill rows only when includeSkills.
    /// </summary>
    public List<HeroRelationshipInfoData> GetHeroRelationships(bool includeSkills)
    {
        List<HeroRelationshipInfoData> l = new List<HeroRelationshipInfoData>();
        foreach (HeroRelationshipInfoData r in StaticData.Instance.HeroRelationshipInfoDataDictionary.Values)
        {
            if (r.heroId == heroId && (includeSkills || !r.IsSkill()))
                l.Add(r);
        }
        return l;
    }
}
