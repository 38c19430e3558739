using UnityEngine;

/* 
 * 比武条件
 */
public class UserMusouConditionData : UserMusouConditionDataBase
{
}
