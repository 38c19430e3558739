/* 
 * 宝图
 */
public class UserTreasureData : UserTreasureDataBase
{
}
