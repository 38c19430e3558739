using UnityEngine;

/* 
*竞技用户重玩
*
*/
public class ZombieData : ZombieDataBase
{ 
}
