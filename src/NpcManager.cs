using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The NPCs of the current room and the objects made while it is played (NPC copies and thrown
/// items), reached through Global.NpcMgr. SceneDraw registers a room's NPCs when it draws it.
/// </summary>
public class NpcManager
{
    public List<NPCControl> npcControl = new List<NPCControl>();                            //房间内的NPC，按场景顺序
    public GameObject[] NpcModel = new GameObject[ConstPreference.MAX_NPC_COUNT];           //房间内的NPC模型
    public List<GameObject> AddObjectForScene = new List<GameObject>();                     //运行中加入场景的物体（分身与道具）
    public int NpcRealizeCount;                                                             //NPC发现主角的次数
    public bool isViewChangeLong;                                                           //NPC是否为长视野
    public bool isDogTemp;                                                                  //上一秒是否处于被狗发现状态
    public int viewChangeLongTime;                                                          //长视野剩余秒数

    /// <summary>
    /// Once a second. A barking dog alerts the room: every NPC shows its long view while the dog
    /// barks and for NPC_VIEW_LONG_TIME seconds after.
    /// </summary>
    public void TimeOut()
    {
        isDogTemp = Global.RoleMgr.isDogFoundState;
        if (isDogTemp)
        {
            viewChangeLongTime = ConstPreference.NPC_VIEW_LONG_TIME;
        }
        else if (viewChangeLongTime > 0)
        {
            viewChangeLongTime--;
        }
        bool isLong = viewChangeLongTime > 0;
        if (isLong == isViewChangeLong)
        {
            return;
        }
        isViewChangeLong = isLong;
        foreach (NPCControl npc in npcControl)
        {
            if (npc != null)
            {
                npc.npcViewLong.enabled = isLong;
                npc.npcViewShort.enabled = !isLong;
            }
        }
    }

    /// <summary>
    /// Freezes or resumes the animations of every NPC and copy. Callers set Pause.isStop at the
    /// same time, which stops the patrols, tweens and chases.
    /// </summary>
    public void SetAllNpcStop(bool isStop)
    {
        foreach (NPCControl npc in npcControl)
        {
            if (npc != null)
            {
                npc.mAnimNpc.enabled = !isStop;
            }
        }
        foreach (GameObject obj in AddObjectForScene)
        {
            // NPC copies carry the NPC tag; the thrown items in the list do not.
            if (obj != null && obj.CompareTag("Enemy"))
            {
                obj.GetComponent<NPCControl>().mAnimNpc.enabled = !isStop;
            }
        }
    }

    /// <summary>
    /// Removes a copy or a thrown item from the room.
    /// </summary>
    public void DestroyShadow(GameObject obj)
    {
        AddObjectForScene.Remove(obj);
        Object.Destroy(obj);
    }

    /// <summary>
    /// Removes the room's NPCs, copies and thrown items before another room is drawn.
    /// </summary>
    public void DestroyNpcModel()
    {
        for (int i = 0; i < NpcModel.Length; i++)
        {
            if (NpcModel[i] != null)
            {
                Object.Destroy(NpcModel[i]);
            }
            NpcModel[i] = null;
        }
        foreach (GameObject obj in AddObjectForScene)
        {
            if (obj != null)
            {
                Object.Destroy(obj);
            }
        }
        AddObjectForScene.Clear();
        npcControl.Clear();
    }
}
