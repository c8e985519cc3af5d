using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CStructs;

/// <summary>
/// Draws a room on "MainObject": the room itself (a prefab named by its id, under the child
/// "GameObject"), its floor tile by tile under the child "BG", its NPCs and, for a new level, the
/// role. The loading form closes after the last tile.
/// </summary>
public class SceneDraw : MonoBehaviour
{
    public GameObject background;                                                           //背景
    public GameObject loadingAnim;                                                          //加载动画
    public GameObject[] mapObj;                                                             //九种地板块：四角、四边与中间
    [HideInInspector]
    public GameObject bg;                                                                   //地板的父物体
    [HideInInspector]
    public List<Floor> floor = new List<Floor>();                                           //房间内的地板
    private bool m_NewScene;

    /// <summary>
    /// Draws the room data.MapId. The room marks two cells (j, i) with FloorXY children: its last
    /// floor cell "LastFloor", which gives data.Size, and "RoleStart", where a new level places
    /// the role.
    /// </summary>
    public void draw(MapData data, bool newScene)
    {
        m_NewScene = newScene;
        // The floor goes under the child "BG", which DestroyScence clears with the room.
        bg = transform.FindChild("BG").gameObject;
        floor.Clear();
        Transform holder = transform.FindChild("GameObject");
        GameObject room = Global.ResourceMgr.LoadByResource("Prefabs/Map/", data.MapId);
        room.transform.parent = holder;
        room.transform.localPosition = Vector3.zero;

        Vector2 last = room.transform.FindChild("LastFloor").GetComponent<FloorXY>().XY;
        data.Size = new ushort[] { (ushort)(last.x + 1), (ushort)(last.y + 1) };
        // CreateFloor counts i up to w and j up to h; the tile of cell (j, i) is inside the map
        // when j < Size[0] and i < Size[1] (SceneManager.isOutMap).
        int w = data.Size[1];
        int h = data.Size[0];
        // No room data names cells whose tile should not take a throw, so every tile keeps its
        // collider.
        ArrayList deleteColliderList = new ArrayList();
        float bar = 1f / (w * h);
        for (int i = 0; i < w; i++)
        {
            for (int j = 0; j < h; j++)
            {
                GameObject loader = new GameObject("CreateFloor");
                loader.transform.parent = holder;
                CreateFloor cf = loader.AddComponent<CreateFloor>();
                cf.StartCoroutine(cf.LoadAFloor(i, j, w, h, bar, deleteColliderList, this));
            }
        }

        LoadNpc(room);
        if (newScene)
        {
            Vector3 start = Global.CNPCMgr.GridToCoordinateXY(room.transform.FindChild("RoleStart").GetComponent<FloorXY>().XY);
            // Continuing after a failure puts the role back where it entered the room.
            Global.SceneMgr.roleFirstPosition = start;
            Global.RoleMgr.LoadRoleModel(start);
        }
    }

    /// <summary>
    /// Registers the room's NPCs with NpcMgr, gives each the values of its type and starts it.
    /// </summary>
    private void LoadNpc(GameObject room)
    {
        NPCControl[] npcs = room.GetComponentsInChildren<NPCControl>();
        for (int k = 0; k < npcs.Length && k < ConstPreference.MAX_NPC_COUNT; k++)
        {
            NPCControl npc = npcs[k];
            NpcTypeDetailInfo.ToolsEffect effects = npc.npcTypeInfo.npcToolsType;
            switch (npc.npcType)
            {
                case NpcType.npc_ZhenCha:
                    SetNpcType(npc, NpcBase.npcType.zhencha, ConstPreference.SCOUT_MOVE_SPEED, ConstPreference.SCOUT_IS_ACROSSWALL);
                    SetNpcTools(effects, ConstPreference.SCOUT_PRETEND_EFFECT, ConstPreference.SCOUT_MEDICINE_EFFECT, ConstPreference.SCOUT_BOX_EFFECT,
                        ConstPreference.SCOUT_NEEDLE_EFFECT, ConstPreference.SCOUT_POISON＿EFFECT, ConstPreference.SCOUT_MONEY_EFFECT, ConstPreference.SCOUT_BONE_EFFECT, ConstPreference.SCOUT_FLOWER_EFFECT);
                    break;
                case NpcType.npc_Nor:
                    SetNpcType(npc, NpcBase.npcType.normal, ConstPreference.NOR_MOVE_SPEED, ConstPreference.NOR_IS_ACROSSWALL);
                    SetNpcTools(effects, ConstPreference.NOR_PRETEND_EFFECT, ConstPreference.NOR_MEDICINE_EFFECT, ConstPreference.NOR_BOX_EFFECT,
                        ConstPreference.NOR_NEEDLE_EFFECT, ConstPreference.NOR_POISON＿EFFECT, ConstPreference.NOR_MONEY_EFFECT, ConstPreference.NOR_BONE_EFFECT, ConstPreference.NOR_FLOWER_EFFECT);
                    break;
                case NpcType.npc_Woman:
                    SetNpcType(npc, NpcBase.npcType.woman, ConstPreference.WOMAN_MOVE_SPEED, ConstPreference.WOMAN_IS_ACROSSWALL);
                    SetNpcTools(effects, ConstPreference.WOMAN_PRETEND_EFFECT, ConstPreference.WOMAN_MEDICINE_EFFECT, ConstPreference.WOMAN_BOX_EFFECT,
                        ConstPreference.WOMAN_NEEDLE_EFFECT, ConstPreference.WOMAN_POISON＿EFFECT, ConstPreference.WOMAN_MONEY_EFFECT, ConstPreference.WOMAN_BONE_EFFECT, ConstPreference.WOMAN_FLOWER_EFFECT);
                    break;
                case NpcType.npc_Dog:
                    SetNpcType(npc, NpcBase.npcType.dog, ConstPreference.DOG_MOVE_SPEED, ConstPreference.DOG_IS_ACROSSWALL);
                    SetNpcTools(effects, ConstPreference.DOG_PRETEND_EFFECT, ConstPreference.DOG_MEDICINE_EFFECT, ConstPreference.DOG_BOX_EFFECT,
                        ConstPreference.DOG_NEEDLE_EFFECT, ConstPreference.DOG_POISON＿EFFECT, ConstPreference.DOG_MONEY_EFFECT, ConstPreference.DOG_BONE_EFFECT, ConstPreference.DOG_FLOWER_EFFECT);
                    break;
                case NpcType.npc_Robot:
                    SetNpcType(npc, NpcBase.npcType.robot, ConstPreference.ROBOT_MOVE_SPEED, ConstPreference.ROBOT_IS_ACROSSWALL);
                    SetNpcTools(effects, ConstPreference.ROBOT_PRETEND_EFFECT, ConstPreference.ROBOT_MEDICINE_EFFECT, ConstPreference.ROBOT_BOX_EFFECT,
                        ConstPreference.ROBOT_NEEDLE_EFFECT, ConstPreference.ROBOT_POISON＿EFFECT, ConstPreference.ROBOT_MONEY_EFFECT, ConstPreference.ROBOT_BONE_EFFECT, ConstPreference.ROBOT_FLOWER_EFFECT);
                    break;
            }
            Global.NpcMgr.NpcModel[k] = npc.gameObject;
            Global.NpcMgr.npcControl.Add(npc);
            npc.Init();
        }
        Global.CNPCMgr.isMoving = true;
    }

    private static void SetNpcType(NPCControl npc, NpcBase.npcType type, float moveSpeed, bool isAcrossWall)
    {
        npc.npcTypeInfo.npcType = type;
        npc.npcTypeInfo.moveSpeed = moveSpeed;
        npc.npcTypeInfo.isAcrossWall = isAcrossWall;
    }

    private static void SetNpcTools(NpcTypeDetailInfo.ToolsEffect effects, bool pretend, bool medicine, bool box, bool needle, bool poison, bool money, bool bone, bool flower)
    {
        effects.isPretendEffective = pretend;
        effects.isMedicineEffective = medicine;
        effects.isBoxEffective = box;
        effects.isNeedleEffective = needle;
        effects.isPoisonEffective = poison;
        effects.isMoneyEffective = money;
        effects.isBoneEffective = bone;
        effects.isFlowerEffective = flower;
    }

    /// <summary>
    /// Invoked by the last tile. Sets the camera bounds from the map, restores the doors opened
    /// and keys taken earlier in this level, gives the joystick back after a room change (the
    /// loading form closed it; a new level gets it from the main form) and hides the loading form.
    /// </summary>
    private void CloseLoadingForm()
    {
        CameraData.LoadDataFormMap();
        Transform holder = transform.FindChild("GameObject");
        foreach (MapEnterance me in holder.GetComponentsInChildren<MapEnterance>())
        {
            if (me.eventType == MapEnterance.type.钥匙 && Global.CRole.KeyExist(me.aim))
            {
                me.gameObject.SetActive(false);
            }
            else if (me.eventType == MapEnterance.type.锁门 && Global.CRole.DoorUnlocked(me.aim))
            {
                // Found the way TriggarObject finds them: an animated door, a sliding one or both.
                AniDoor aniDoor = me.GetComponentInChildren<AniDoor>();
                if (aniDoor != null)
                {
                    aniDoor.SetState(1);
                }
                LockedDoor lockedDoor = me.GetComponentInChildren<LockedDoor>();
                if (lockedDoor != null)
                {
                    lockedDoor.SetState(2);
                }
            }
        }
        if (!m_NewScene)
        {
            Global.EasyTouchFormMgr.OpenForm(false, false);
        }
        Global.SceneMgr.loadingForm.SetFormActive(false);
    }

    /// <summary>
    /// A collected key goes to the role's keys. A hidden item is marked for the pause form and a
    /// mark flies from it to the bag button, which then shows the item (ObjectChaser).
    /// </summary>
    public void addHideItemEff(TriggarObject to)
    {
        if (to.GetComponent<MapEnterance>().eventType == MapEnterance.type.钥匙)
        {
            // A key is named "key" + id, as a door's NeedID.
            Global.CRole.AddKey(int.Parse(to.aim.Substring(3)));
            return;
        }
        Global.PauseFormMgr.ChangeHideObj(to.aim);
        GameObject mark = new GameObject("HideItemEff");
        mark.transform.parent = transform.FindChild("GameObject");
        mark.transform.position = to.transform.position;
        ObjectChaser chaser = mark.AddComponent<ObjectChaser>();
        chaser.aimObj = Global.MainFormMgr.mainform.hidObj;
        chaser.speed = 0.1f;
        chaser.begin(to.aim);
    }

    /// <summary>
    /// Every tile waits for the throw of toolId.
    /// </summary>
    public void useTools(ToolsID toolId, bool isBought)
    {
        foreach (Floor f in floor)
        {
            f.useTools(floor, toolId, isBought);
        }
    }

    /// <summary>
    /// Giving up the throw: no tile waits for it any more.
    /// </summary>
    public void useTools(bool isGiveUp)
    {
        if (!isGiveUp)
        {
            return;
        }
        foreach (Floor f in floor)
        {
            f.useMoney = false;
        }
    }

    /// <summary>
    /// Whether the tile of cell (j, i) is one of the listed cells (Vector2(j, i)) that lose their
    /// collider.
    /// </summary>
    public bool needDeleteCollider(ArrayList deleteColliderList, int j, int i)
    {
        return deleteColliderList.Contains(new Vector2(j, i));
    }
}
