using System;

/* 
 * 玩家星座数据（Profile.ua）；cdTime 为冷却结束的时间
 */
public class UserAstralData : Data
{
    public int zodiacLevel;
    public int astralspirit;
    public int cdTime;

    public int GetRecoverTime()
    {
        return Math.Max(cdTime - TimeUtil.GetNowInt(), 0);
    }

    /// <summary>
    /// A star can be lit while the cooldown left stays under the VIP maximum.
    /// </summary>
    public bool IsZodiacActive()
    {
        return GetRecoverTime() < VipInfoData.GetZodiacCD(Profile.Instance.user.vipLevel);
    }

    public bool IsAbleToActive()
    {
        ZodiacInfoData next = ZodiacInfoData.GetZodiacInfo(zodiacLevel + 1);
        return next != null && astralspirit >= next.astralspirit;
    }
}
