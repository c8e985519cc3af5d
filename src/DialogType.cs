/// <summary>
/// Layout of a guide dialog. Dialog uses (int)type - 1 as the index into its per-layout arrays, so
/// None (0) has no layout. LeftUp is 3 and MiddleDown 6 by the colliders the guides reset after
/// them (collider2D[2], collider2D[5]); the order of the others is not fixed by the code. The Dialog
/// prefab (prefabs.txt, NewbieGuide/Dialog) lays its layouts out in this order.
/// </summary>
public enum DialogType
{
    None = 0,
    MaimForm = 1,
    RightUp = 2,
    LeftUp = 3,
    NpcNormal = 4,
    ToolsAny = 5,
    MiddleDown = 6,
    ThrowMoney = 7,
}

/// <summary>
/// Shape of a hole cut in the guide overlay (CarveInfo).
/// </summary>
public enum CarveFigureType
{
    Circle,
    Rectangle,
}
