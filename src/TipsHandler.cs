/*
 * Holds a description and shows it through AwardTipsManager when the object is pressed; a release
 * or an empty description does nothing.
 */
using UnityEngine;

/* 
 * 按下时显示说明
 */
public class TipsHandler : MonoBehaviour
{
    public string des;

    public void SetTypeBaseOnUserItem(UserItemData item)
    {
        des = item.GetName() + "\n" + item.GetDesc();
    }

    public void SetItemDes(string msg)
    {
        des = msg;
    }

    void OnPress(bool isPressed)
    {
        if (isPressed && !string.IsNullOrEmpty(des))
            AwardTipsManager.instance.showTips(des);
    }
}
