/* 
 * 物品图标
 */
public class ItemRender : UITemplate
{
    public UISprite icon;

    protected override void Initialite()
    {
        icon = ObjectUtil.Find<UISprite>("Icon", transform);
        base.Initialite();
    }

    protected override void OnDataChange(object data)
    {
        // The cell's data must implement IPackageData, and only its icon name is shown.
        icon.spriteName = (data as IPackageData).GetIcon();
    }
}
