/* 
 * 数据、界面接口
 */
public interface IAward
{
    /// <summary>
    /// AwardInfoData and its subclasses implement this from their itemType, itemId and itemNum
    /// fields.
    /// </summary>
    int GetItemType();
    int GetItemId();
    int GetItemNum();
}

/// <summary>
/// ItemRender casts its cell data to this type and uses only GetIcon.
/// </summary>
public interface IPackageData
{
    string GetName();
    int GetStar();
    int GetID();
    string GetIcon();
    string GetDesc();
    int GetNumber();
    bool IsNew();
}

public interface IStrengthData
{
    int GetStrLevel();
    void SetStrLevel(int v);
    int GetStrOffest();
    void SetStrOffset(int v);
}

public interface IFriend
{
    string GetName();
    int GetHeroId();
    int GetVip();
    int GetRecharge();
    int GetLevel();
    int GetFriendId();
}

public interface IPushPanel
{
}

public interface IForward
{
}

/// <summary>
/// Has no members; PopUpUI and AdventureHelpWindow mark themselves with it.
/// </summary>
public interface IModal
{
}
