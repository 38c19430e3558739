/* 
 * 好友
 */
public class UserFriendData : Data, IFriend
{
    public int userId;
    public string name;
    public int heroId;
    public int vipLevel;
    public int totalRecharge;
    public int godshipLevel;

    #region IFriend implementation
    public string GetName()
    {
        return name;
    }
    public int GetHeroId()
    {
        return heroId;
    }
    public int GetVip()
    {
        return vipLevel;
    }
    public int GetRecharge()
    {
        return totalRecharge;
    }
    public int GetLevel()
    {
        return godshipLevel;
    }
    public int GetFriendId()
    {
        return userId;
    }
    #endregion
}
