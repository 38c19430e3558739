/* 
 * 收集类型
 */
public enum ItemType
{
    TMusou
}
