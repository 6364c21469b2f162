/// <summary>
/// 商品类型
/// </summary>
public enum CommodityType
{
    //表
    /// <summary>
    /// 武器类型
    /// </summary>
    Weapon, //武器类型
    /// <summary>
    /// 金币类型
    /// </summary>
    Gold, //金币类型
}
