/* 
 * 获取邮件：上次获取的时间
 */
public class RpcGetusermail
{
    /// <summary>
    /// Static, so one value is shared game-wide; the class has no other members.
    /// </summary>
    public static int preTime;
}
