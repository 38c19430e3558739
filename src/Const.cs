/* 
 * 常量
 */
public static class Const
{
    public const int TOP_STAR = 6;
    /// <summary>
    /// Four sprite names; valid indexes run from 0 to 3, iron first and gold last.
    /// </summary>
    public static readonly string[] CROSS_BADGES = { "badge_iron", "badge_copper", "badge_silver", "badge_gold" };
    public const int ZODIAC_NUMBER = 12;
    public const int ZODIAC_PHASE = 10;

    public enum COST_TYPE
    {
        COST_CLEAR_ATRAL_SPIRIT = 30
    }
}
