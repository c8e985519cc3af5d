/// <summary>
/// The level being played. A struct: CPlayer's array is written before any element is created.
/// </summary>
public struct LevelInfo
{
    public int PlayingLevel;
    public int PlayingStage;
}

/// <summary>
/// Old tool-box count, one per tool (CPlayer.ToolsInfo). A struct for the same reason.
/// </summary>
public struct ToolsInfoUseless
{
    public int toolsId;
    public int toolsCount;
}
