/* 
 * 黄道、VIP表字段
 */
public class ZodiacInfoDataBase : Data
{
    public int id;
    /// <summary>
    /// These columns are read with AsFloat, so whole-number JSON values load as well.
    /// </summary>
    public float hp;
    public float ap;
    public float ac;
    public float sp;
    public float sc;
    public float waterImp;
    public float fireImp;
    public float windImp;
    public float thunderImp;
    public float earthImp;
    public float waterRes;
    public float fireRes;
    public float windRes;
    public float thunderRes;
    public float earthRes;
    /// <summary>
    /// Whole-number columns, read with AsInt.
    /// </summary>
    public int astralspirit;
    public int cd;
}

public class VipInfoDataBase : Data
{
    public int id;
    public int vipPoint;
    public int vipGoods;
    public int sweepTimes;
    public int zodiacCd;
}
