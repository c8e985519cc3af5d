using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A thrown item lying on the floor. While the role stands on it the pickup button is shown over
/// it (MainForm.ShowPickUp); picking it up gives it back to its slot (MainForm.OnPickUp). A flower
/// is not given back there, so it is not offered and stays on the floor.
/// </summary>
public class PickUpItem : MonoBehaviour
{
    public enum toolsType
    {
        money1,         //小金币
        money2,         //中金币
        money3,         //大金币
        bone,           //骨头
        vertigoNail,    //毒针
        needle,         //图钉
        flower,         //众生花
        drug,           //无敌药水
        powderBox,      //化妆箱
    }

    public toolsType type;                                                                  //道具类型
    [HideInInspector]
    public bool toolsIsBought;                                                              //是否为购买的道具
    private List<NPCControl> m_viewers = new List<NPCControl>();                            //视野碰到它的NPC

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Role"))
        {
            if (type != toolsType.flower)
                Global.MainFormMgr.ShowPickUp(gameObject);
            return;
        }
        // A chaser whose view meets the item may leave the chase for it; every NPC that sees it is
        // noted so that picking the item up can send such a chaser back.
        if (other.CompareTag("View"))
        {
            NpcViewTrigger view = other.GetComponent<NpcViewTrigger>();
            if (view != null && !m_viewers.Contains(view.npcCon))
            {
                m_viewers.Add(view.npcCon);
            }
            // A flower's bees daze an NPC it works on that can see (as NPCControl's view does),
            // until TOOL_MAX_FLOWER_LAST_TIME ends it.
            NPCControl npc = view != null ? view.npcCon : null;
            if (type == toolsType.flower && npc != null && npc.npcTypeInfo.npcToolsType.isFlowerEffective && (npc.modelIsReally || npc.m_isRunningUp || npc.isDogRunningUp))
            {
                npc.SeeFlowerLater();
                npc.Invoke("MakeOtherMiss", ConstPreference.TOOL_MAX_FLOWER_LAST_TIME);
            }
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Role") && type != toolsType.flower)
        {
            Global.MainFormMgr.HidePickUp();
        }
    }

    /// <summary>
    /// Called when the role picks the item up: a chaser that left the chase for it (no longer
    /// running, but linked to its original through NPCRunUp) goes back to the chase once it finds
    /// the item gone.
    /// </summary>
    public void sendToNpc()
    {
        foreach (NPCControl npc in m_viewers)
        {
            if (npc != null && !npc.m_isRunningUp && npc.GetComponent<NPCRunUp>().npcControl != null)
            {
                npc.isRemoveMoneyState = true;
            }
        }
    }

    /// <summary>
    /// Takes the item off the floor at once, so NPCs waiting for it find it gone; the caller
    /// removes the object afterwards.
    /// </summary>
    public void onDestroy()
    {
        gameObject.SetActive(false);
    }
}
