/*
 * Provides zodiac level data from the static zodiac table, with a synthesized all-zero entry for
 * level 0. From that data it derives the stage, tier, cooldown and the single stat each level
 * raises. Levels cycle through 15 stats, so GetZodiacDesc picks the stat with GetZodiacImpIndex
 * and the gain with GetZodiacImpValue, which subtracts the previous level's entry. ToBuffEffects
 * turns each nonzero stat of an entry into a buff effect with a fixed effect code.
 */
using System.Collections.Generic;

/* 
 * 黄道十二宫信息
 */
public class ZodiacInfoData : ZodiacInfoDataBase
{
    const int zodiacPropertyNumber = 15;

    /// <summary>
    /// 根据黄道等级生成黄道信息类
    /// </summary>
    /// <returns>The zodiac info.</returns>
    /// <param name="level">Level.</param>
    public static ZodiacInfoData GetZodiacInfo(int level)
    {
        Dictionary<object, ZodiacInfoData> zodiacData = StaticData.Instance.ZodiacDictionary;
        // Level 0 never touches the table, so it works even when the table is null.
        if (level == 0)
        {
            return GetZeroZodiacInfo();
        }
        // Levels above the row count, or a null table, give null.
        if (zodiacData != null && level <= zodiacData.Count)
        {
            return zodiacData[level];
        }
        return null;
    }

    /// <summary>
    /// 获取0级时的zodiac info
    /// </summary>
    /// <returns>The zero zodiac info.</returns>
    public static ZodiacInfoData GetZeroZodiacInfo()
    {
        ZodiacInfoData zodiac = new ZodiacInfoData();
        zodiac.hp = 0;
        zodiac.ap = 0;
        zodiac.ac = 0; 
        zodiac.sp = 0; 
        zodiac.sc = 0; 
        // The chained assignments set astralspirit and cd together, and the next statement zeroes
        // all ten element fields in one chain.
        zodiac.astralspirit = 
            zodiac.cd = 0;
        zodiac.earthRes =
            zodiac.earthImp =
        zodiac.fireRes = 
        zodiac.fireImp = 
        zodiac.thunderImp = 
        zodiac.thunderRes = 
        zodiac.windImp = 
        zodiac.windRes = 
        zodiac.waterImp = 
        zodiac.waterRes = 0;
        return zodiac;
    }

    public static int GetCDTime(int level)
    {
        ZodiacInfoData zodiac = GetZodiacInfo(level);
        // Level 0 gives a cd of 0 from the zero entry.
        return zodiac.cd;
    }
    //黄道阶级
    public static int GetZodiacIndex(int level)
    {
        if (level == 0)
        {
            return 0;
        }
        // Gives the tens digit within the current 120-level stage, from 0 to 11. For example,
        // level 135 gives (130-120)/10 = 1, and level 119 gives 110/10 = 11.
        return (level / 10 * 10 - level / 120 * 120) / 10;//level10中的第几级
    }

    public static int GetZodiacStage(int level)
    {
        if (level == 0)
        {
            return 0;
        }
        // Each stage spans 120 levels, so level 250 is stage 2.
        return level / 120;
    }

    public static string GetZodiacDesc(int level)
    {
        int index = GetZodiacImpIndex(level);
        float value = GetZodiacImpValue(level, index);

        // The gain is shown as a percentage with three decimals, so 0.0125 becomes +1.250%.
        return Localization.Get("ZodiacEffect" + index) + "+" + (value * 100).ToString("f3") + "%";
    }
    //提升等级黄道效果
    public static int GetZodiacImpIndex(int level)
    {
        // Level 1 gives 0, level 15 gives 14, and level 16 wraps to 0. Level 0 gives -1, which
        // matches no case in GetZodiacImpValue, so its gain is 0.
        return (level - 1) % zodiacPropertyNumber;
    }

    public static float GetZodiacImpValue(int level, int index)
    {
        // For level 1, the previous entry is the zero entry, so the gain equals the level-1 value.
        ZodiacInfoData zodiac = GetZodiacInfo(level);
        ZodiacInfoData zodiacPre = GetZodiacInfo(level - 1);
        // The index order is ap, ac, sp, sc, hp, then five element boosts and five element
        // resistances; GetZodiacDesc uses the same index for the ZodiacEffect localization key.
        switch (index)
        {
            case 0://	ap	攻击力
                return zodiac.ap - zodiacPre.ap;

            case 1://	ac	暴击
                return zodiac.ac - zodiacPre.ac;

            case 2://	sp	速度
                return zodiac.sp - zodiacPre.sp;

            case 3://	sc	连击
                return zodiac.sc - zodiacPre.sc;

            case 4://	hp	血量
                return zodiac.hp - zodiacPre.hp;
            case 5://	waterImp	水提升
                return zodiac.waterImp - zodiacPre.waterImp;
            case 6://	fireImp	火提升
                return zodiac.fireImp - zodiacPre.fireImp;
            case 7://	windImp	风提升
                return zodiac.windImp - zodiacPre.windImp;
            case 8://	thunderImp	雷提升
                return zodiac.thunderImp - zodiacPre.thunderImp;
            case 9://	earthImp	土提升
                return zodiac.earthImp - zodiacPre.earthImp;
            case 10://	waterRes	水抗性
                return zodiac.waterRes - zodiacPre.waterRes;
            case 11:// 	fireRes	火抗性
                return zodiac.fireRes - zodiacPre.fireRes;
            case 12://	windRes	风抗性
                return zodiac.windRes - zodiacPre.windRes;
            case 13://	thunderRes	雷抗性
                return zodiac.thunderRes - zodiacPre.thunderRes;
            case 14://	earthRes	土抗性
                return zodiac.earthRes - zodiacPre.earthRes;
        }
        return 0;
    }

    public List<BuffEffectInfoData> ToBuffEffects()
    {
        List<BuffEffectInfoData> l = new List<BuffEffectInfoData>();
        // Effect codes are 1, 3, 5, 7 and 9 for ap, ac, sp, sc and hp, 51 to 55 for the water,
        // fire, wind, thunder and earth boosts, and 43 to 47 for the same elements' resistances.
        // Zero stats are skipped, so the level-0 entry yields an empty list.
        if (this.ap != 0)
        {
            BuffEffectInfoData a = new BuffEffectInfoData();
            a.percent = this.ap;
            a.effect = 1;
            l.Add(a);
        }
        if (this.ac != 0)
        {
            BuffEffectInfoData a = new BuffEffectInfoData();
            a.percent = this.ac;
            a.effect = 3;
            l.Add(a);
        }
        if (this.sp != 0)
        {
            BuffEffectInfoData a = new BuffEffectInfoData();
            a.percent = this.sp;
            a.effect = 5;
            l.Add(a);
        }
        if (this.sc != 0)
        {
            BuffEffectInfoData a = new BuffEffectInfoData();
            a.percent = this.sc;
            a.effect = 7;
            l.Add(a);
        }
        if (this.hp != 0)
        {
            BuffEffectInfoData a = new BuffEffectInfoData();
            a.percent = this.hp;
            a.effect = 9;
            l.Add(a);
        }
        if (this.waterImp != 0)
        {
            BuffEffectInfoData a = new BuffEffectInfoData();
            a.percent = this.waterImp;
            a.effect = 51;
            l.Add(a);
        }
        if (this.fireImp != 0)
        {
            BuffEffectInfoData a = new BuffEffectInfoData();
            a.percent = this.fireImp;
            a.effect = 52;
            l.Add(a);
        }
        if (this.windImp != 0)
        {
            BuffEffectInfoData a = new BuffEffectInfoData();
            a.percent = this.windImp;
            a.effect = 53;
            l.Add(a);
        }
        if (this.thunderImp != 0)
        {
            BuffEffectInfoData a = new BuffEffectInfoData();
            a.percent = this.thunderImp;
            a.effect = 54;
            l.Add(a);
        }
        if (this.earthImp != 0)
        {
            BuffEffectInfoData a = new BuffEffectInfoData();
            a.percent = this.earthImp;
            a.effect = 55;
            l.Add(a);
        }
        if (this.waterRes != 0)
        {
            BuffEffectInfoData a = new BuffEffectInfoData();
            a.percent = this.waterRes;
            a.effect = 43;
            l.Add(a);
        }
        if (this.fireRes != 0)
        {
            BuffEffectInfoData a = new BuffEffectInfoData();
            a.percent = this.fireRes;
            a.effect = 44;
            l.Add(a);
        }
        if (this.windRes != 0)
        {
            BuffEffectInfoData a = new BuffEffectInfoData();
            a.percent = this.windRes;
            a.effect = 45;
            l.Add(a);
        }
        if (this.thunderRes != 0)
        {
            BuffEffectInfoData a = new BuffEffectInfoData();
            a.percent = this.thunderRes;
            a.effect = 46;
            l.Add(a);
        }
        if (this.earthRes != 0)
        {
            BuffEffectInfoData a = new BuffEffectInfoData();
            a.percent = this.earthRes;
            a.effect = 47;
            l.Add(a);
        }
        return l;
    }
}
