using UnityEngine;

/* 
 * 用户限时信息
 * 
 */
public class UserLimitData : UserLimitDataBase
{
}
