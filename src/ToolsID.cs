/// <summary>
/// Item ids. 1 to 12 are the numbers of IMSaveData's int overloads, whose switches map each number
/// to the same storage slot as the matching named case (money1 = 1 ... drug = 12); GoodsForm casts
/// its 1-based button ids the same way.
/// </summary>
public enum ToolsID
{
    none = 0,
    money1 = 1,
    money2 = 2,
    money3 = 3,
    box1 = 4,
    box2 = 5,
    box3 = 6,
    flower = 7,
    powder = 8,
    bone = 9,
    tuding = 10,
    duzhen = 11,
    drug = 12,
    // Hidden-treasure award ids 4 and 5 as FailedTipsForm casts them. They share the numbers of
    // box1/box2, the slots that TriggarObject's IM.AddItme(1, 4/5) fills for the same awards.
    money4 = 4,
    money5 = 5,
    // Exchange-code items (ExchangeForm.save): the same items as the shop's icons goods1..goods8
    prop1 = bone,       // goods1
    prop2 = tuding,     // goods2
    prop3 = powder,     // goods7
    prop4 = duzhen,     // goods8
    prop5 = flower,     // goods5
    prop6 = drug,       // goods3
}

/// <summary>
/// Ids of the per-level table (CDataManager): free items 3/6/7/8/9 and hidden-treasure awards
/// 1/2/4/5, each shown by the sprite "item_" + id.
/// </summary>
public enum AwardItemId
{
    JinZhen = 1,
    JinZhenTeng = 2,
    BaoXiang = 3,
    JinBi = 4,
    XiaoJinBi = 5,
    YuZhongBu = 6,
    YinBian = 7,
    XiaoGuang = 8,
    Bag = 9,
}
