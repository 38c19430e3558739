/*
 * An unset zodiacStatus field defaults to zodiacActivated, the value 0.
 */
namespace NORVAVIA.Game.DataCenter
{
    /* 
     * 星座中一颗星的状态
     */
    public enum zodiacStatus
    {
        zodiacActivated,
        zodiacNext,
        zodiacNotYet,
        zodiacNone
    }
}
