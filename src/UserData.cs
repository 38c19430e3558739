/* 
 * 玩家基本信息（Profile.user）
 */
public class UserData : Data
{
    public int userId;
    public string userName;
    public int gold;
    public int cash;
    public int vipLevel;

    /// <summary>
    /// Both adders take negative amounts to spend; neither keeps the total at or above zero.
    /// </summary>
    public void AddCash(int v)
    {
        cash += v;
    }

    public void AddGold(int v)
    {
        gold += v;
    }
}
