/* 
 * 好友：与师徒同样的玩家信息
 */
public class UserFriendData : UserSlaveData
{
    /// <summary>
    /// Read-only alias of the inherited userName; rename through userName.
    /// </summary>
    public string name
    {
        get { return userName; }
    }
}
