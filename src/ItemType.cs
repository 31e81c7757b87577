/// <summary>
/// 道具类型,BagItems 第三列的数字
/// </summary>
public enum ItemType
{
    Normal,
    Tip,
    BagPop,
}
