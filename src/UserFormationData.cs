/* 
 * 用户阵型
 */
public class UserFormationData : Data
{
    /// <summary>
    /// The only field here; nothing in this class checks its value.
    /// </summary>
    public int musouSkill;
}
