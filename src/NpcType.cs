/// <summary>
/// Kind of enemy, set on each NPC prefab (NPCControl.npcType).
/// </summary>
public enum NpcType
{
    npc_ZhenCha,
    npc_Nor,
    npc_Woman,
    npc_Dog,
    npc_Robot,
}
