/// <summary>
/// A cell on the map. MapData keeps the NPC and player cells in this type; nothing reads them, so
/// it carries no members.
/// </summary>
public class PosisionInMap
{
}
