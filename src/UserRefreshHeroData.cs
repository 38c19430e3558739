using UnityEngine;

/* 
 * 天神招贤士
 * 
 */
public class UserRefreshHeroData : UserRefreshHeroDataBase
{
}
