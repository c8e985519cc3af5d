/// <summary>
/// NPC kinds as kept in NpcTypeDetailInfo.npcType, in the order of NpcType.
/// </summary>
public class NpcBase
{
    public enum npcType
    {
        zhencha,    //探照军
        normal,     //正常NPC
        woman,      //女NPC
        dog,        //狗
        robot,      //机器人
    }
}
