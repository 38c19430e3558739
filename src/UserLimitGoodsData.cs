/// <summary>
/// Builds a fresh limit-goods record from a goods entry: its id and sale type, a zero count and the
/// current time.
/// </summary>
public class UserLimitGoodsData : UserLimitGoodsDataBase
{
    public bool isFirst = true;

    public static UserLimitGoodsData createFrom(GoodsInfoData _goods)
    {
        UserLimitGoodsData vo = new UserLimitGoodsData();
        vo.goodsId = _goods.id;
        vo.limitType = _goods.saleType;
        vo.number = 0;
        vo.lastModify = TimeUtil.GetNowInt();
        return vo;
    }
}
