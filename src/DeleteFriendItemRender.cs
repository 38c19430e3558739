/*
 * List cell for the delete-friend window; it shares selection through
 * DeleteFriendUI.instance.ltDelFriendsID. OnDataChange fills the labels from a UserFriendData and
 * reads whether that friend's id is in the list. OnSelectChange writes the change back and shows
 * or hides the check mark.
 */
using System.Collections.Generic;

/* 
 * 删除好友列表的格子：名字、等级、VIP；选中时把好友 id 放进 DeleteFriendUI.instance.ltDelFriendsID
 */
public class DeleteFriendItemRender : UITemplate
{
    public UILabel friendName;
    public UILabel level;
    public UILabel vip;
    public UISprite check;

    protected override void Initialite()
    {
        friendName = ObjectUtil.Find<UILabel>("Name", transform);
        level = ObjectUtil.Find<UILabel>("Level", transform);
        vip = ObjectUtil.Find<UILabel>("Vip", transform);
        check = ObjectUtil.Find<UISprite>("Check", transform);
        base.Initialite();
    }

    protected override void OnDataChange(object data)
    {
        UserFriendData friend = data as UserFriendData;
        friendName.text = friend.name;
        level.text = string.Format(Localization.Get("friend_level"), friend.godshipLevel);
        vip.text = string.Format(Localization.Get("friend_vip"), friend.vipLevel);
        selected = DeleteFriendUI.instance.ltDelFriendsID.Contains(friend.GetFriendId());
        check.enabled = selected;
    }

    protected override void OnSelectChange(bool value)
    {
        List<int> ids = DeleteFriendUI.instance.ltDelFriendsID;
        int id = (data as UserFriendData).GetFriendId();
        // Removing first keeps each id in the list at most once: selecting the same friend twice
        // still leaves one entry.
        ids.Remove(id);
        if (value)
            ids.Add(id);
        check.enabled = value;
    }
}
