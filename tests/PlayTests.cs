using System.Collections.Generic;
using UnityEngine;

/// <summary>Play in a room: level 1 as the player starts it, with what a room would hold placed by the test
/// (an NPC with its path, a door, a hidden treasure, a chest).</summary>
public class PlayTests
{
    /// <summary>Level 1 started (its room drawn, the role in it), the given owned items and the level's gift picked in
    /// the item picker, then GO: the HUD and the joystick are up.</summary>
    static MainForm Level(params int[] owned)
    {
        Harness.Start();
        Host.Execute("click CartoonForm OnClickSkip");
        Global.CRole.LevelInfo[0].PlayingLevel = 1;
        // the picker offers every item once level 12 is passed
        if (owned.Length > 0) Global.CRole.MaxLevelPass = 12;
        foreach (int id in owned) Global.DataMgr.IM.AddItme(1, id);
        Global.SceneMgr.SceneInit("1-1", new Vector3(100, 100, 100), true);
        Engine.Step(3f);
        foreach (int id in owned) Host.Execute("click GoodsForm OnClickItem " + id);
        if (owned.Length == 0) Host.Execute("click GoodsForm OnClickItem 10");
        Host.Execute("click GoodsForm OnStart");
        Engine.Step(1f);
        return Global.MainFormMgr.mainform;
    }

    static Vector2 Role { get { return new Vector2(Global.CRole.PlayerPosX, Global.CRole.PlayerPosY); } }

    static void Put(Vector2 p)
    {
        Global.RoleMgr.RoleModel.transform.localPosition = p;
        Engine.Step(0.1f);
    }

    static GameObject RoomObject(string name, Vector2 at, params System.Type[] components)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = GameObject.Find("MainObject").transform.FindChild("GameObject").GetChild(0);
        go.transform.localPosition = at;
        foreach (System.Type t in components) go.AddComponent(t);
        return go;
    }

    /// <summary>An NPC of the room with its path, started as the room draw starts its NPCs.</summary>
    static NPCControl Npc(params Vector2[] path) { return Npc(NpcType.npc_Nor, path); }

    /// <summary>An NPC that stands where it is (points 1 and 2 of its path are equal).</summary>
    static NPCControl Stand(NpcType type, Vector2 at) { return Npc(type, at, at, at); }

    static NPCControl Npc(NpcType type, params Vector2[] path)
    {
        GameObject room = new GameObject("NPCs");
        room.transform.parent = GameObject.Find("MainObject").transform.FindChild("GameObject");
        GameObject npc = (GameObject)Object.Instantiate(Resources.Load("NPC"));
        npc.transform.parent = room.transform;
        npc.transform.localPosition = path[0];
        npc.GetComponent<NPCControl>().npcType = type;
        npc.GetComponent<NPCControl>().npcTypeInfo.pathGather = new List<Vector2>(path);
        GameObject.Find("MainObject").SendMessage("LoadNpc", room);
        return npc.GetComponent<NPCControl>();
    }

    static void Touch(Vector2 world)
    {
        Vector3 s = Camera.main.WorldToScreenPoint(world);
        Host.Execute("touch " + s.x.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + s.y.ToString(System.Globalization.CultureInfo.InvariantCulture));
    }

    [Fact]
    public void JoystickWalksTheRoleAndSprintSpendsTheBar()
    {
        MainForm hud = Level();
        Vector2 start = Role;
        Host.Execute("joystick 1 0 1");
        // 0.6 x 0.5 x 1.4 x 3 = 1.26 units a second, heading east
        Assert.InRange(Role.x - start.x, 1.2f, 1.32f);
        Assert.InRange(Role.y - start.y, -0.02f, 0.02f);
        Assert.Equal(new Vector2(1, 0), Global.CRole.PlayerDirection);
        Assert.Equal(Global.SceneMgr.getMapZ(Role.x, Role.y), Global.RoleMgr.RoleModel.transform.localPosition.z, 3);
        // a point of the path every 0.3 units walked
        Assert.InRange(Global.RoleMgr.rolePath.Count, 4, 5);
        Assert.True(Vector2.Distance(Global.RoleMgr.rolePath[Global.RoleMgr.rolePath.Count - 1], Role) < 0.3f);

        Host.Execute("click MainForm OnPressAdd true");
        start = Role;
        Host.Execute("joystick 0 1 1");
        Assert.InRange(Role.y - start.y, 1.55f, 1.7f);
        Assert.InRange(hud.spPower.fillAmount, 0.85f, 0.89f);
        Host.Execute("click MainForm OnPressAdd false");
        Host.Execute("wait 1");
        Assert.InRange(hud.spPower.fillAmount, 0.9f, 0.95f);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void BoxHidesTheRoleForItsTimeThenFlashesOut()
    {
        MainForm hud = Level(4);
        Assert.Equal(ToolsID.box1, hud.usingTools[0].toolId);
        RoleControl role = Global.RoleMgr.roleControl;
        Host.Execute("click MainForm UseTools 0");
        Assert.True(role.isBoxState);
        Assert.True(role.boxModel.activeSelf);
        Assert.False(role.modelColloder.enabled);
        Assert.Equal(0, Global.DataMgr.IM.GetItmeValue(4));
        Assert.Equal(1, PlayerPrefs.GetInt("ToolsThrowCount"));
        Host.Execute("click MainForm UseTools 0");
        Assert.Equal("0", hud.usingTools[0].label.text);

        // box 1 lasts 5 ticks of the second timer; at 3 left it flashes for 70 steps of 0.06 s, then the hero is back
        Host.Execute("wait 3");
        Assert.True(role.isBoxState);
        Host.Execute("wait 4.5");
        Assert.False(role.isBoxState);
        Assert.True(role.RoleModel.activeSelf);
        Assert.True(Global.RoleMgr.isCanBoxNext);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ThrownCoinLandsUnderTheRoleAndIsPickedUpAgain()
    {
        MainForm hud = Level();
        Assert.Equal(ToolsID.money3, hud.usingTools[0].toolId);
        Host.Execute("click MainForm UseTools 0");
        Assert.Equal("0", hud.usingTools[0].label.text);
        Host.Execute("wait 1");
        GameObject coin = Global.NpcMgr.AddObjectForScene.Find(o => o.name == "cash3(Clone)");
        Assert.Equal("Money", coin.tag);
        Assert.Equal(PickUpItem.toolsType.money3, coin.GetComponent<PickUpItem>().type);
        Assert.True(Vector2.Distance(coin.transform.position, Role) < 0.4f);
        Assert.True(hud.pickup.activeSelf);

        Host.Execute("click MainForm OnPickUp");
        Assert.Equal("1", hud.usingTools[0].label.text);
        Assert.False(coin);
        Assert.Empty(Global.NpcMgr.AddObjectForScene);

        // on a PC build (the tiles read Main.isPC when they start) the touched tile takes the throw armed for the floor
        FloorMessager[] tiles = Object.FindObjectsOfType<FloorMessager>();
        foreach (FloorMessager f in tiles) f.isPC = true;
        Vector2 aim = System.Array.Find(tiles, f => Vector2.Distance(f.transform.position, Role) > 1f).transform.position;
        Global.RoleMgr.UseToolsByKind(ToolsID.money1, false);
        Touch(aim);
        Host.Execute("wait 1");
        GameObject thrown = Global.NpcMgr.AddObjectForScene.Find(o => o.name == "cash1(Clone)");
        Assert.True(Vector2.Distance(thrown.transform.position, aim) < 0.4f);
        Assert.False(Global.RoleMgr.isThrowToolsReady);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void NpcPatrolsSeesTheRoleAndItsChaserCatches()
    {
        Level();
        Put(new Vector2(-2.5f, 0.9f));
        NPCControl npc = Npc(new Vector2(1, 2.5f), new Vector2(2, 2.5f), new Vector2(2, 3));
        // 0.6 x 1.4 = 0.84 units a second along the path, then a 0.6 s turn to the next leg
        Host.Execute("wait 1");
        Assert.InRange(npc.transform.localPosition.x, 1.8f, 1.9f);
        Host.Execute("wait 1");
        Assert.Equal(2f, npc.transform.localPosition.x, 2);
        Assert.Equal(0f, npc.model.transform.localEulerAngles.y, 0);
        Assert.True(npc.transform.localPosition.y > 2.5f);
        Assert.Empty(Global.NpcMgr.AddObjectForScene);

        // the role walks into its sight: a copy takes up the chase while the NPC itself hides
        Put(new Vector2(0.2f, 2.2f));
        Assert.Equal(1, Global.NpcMgr.NpcRealizeCount);
        GameObject chaser = Global.NpcMgr.AddObjectForScene[0];
        Assert.True(chaser.GetComponent<NPCControl>().m_isRunningUp);
        Assert.False(npc.modelIsReally);
        Host.Execute("wait 1");
        Assert.NotNull(Harness.Form<FailedTipsForm>("FailedTipsForm"));
        Assert.True(Pause.isPause);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void NpcLeavesItsPathForThrownMoneyAndComesBack()
    {
        MainForm hud = Level();
        Put(new Vector2(-1f, 0.9f));
        NPCControl npc = Npc(new Vector2(1.4f, 2.2f), new Vector2(1.4f, 2.2f), new Vector2(1.4f, 2.2f));
        Host.Execute("wait 0.5");
        Global.SceneMgr.castItem(new Vector2(0.4f, 1.8f), hud.usingTools[0]);
        Host.Execute("wait 1.2");
        // a copy doubts for 0.7 s, then runs to the coin and takes it; the NPC itself waits hidden
        NPCControl copy = Global.NpcMgr.AddObjectForScene.Find(o => o.CompareTag("Enemy")).GetComponent<NPCControl>();
        Assert.False(npc.modelIsReally);
        Host.Execute("wait 2");
        Assert.Null(Global.NpcMgr.AddObjectForScene.Find(o => o != null && o.name == "cash3(Clone)"));
        Assert.True(copy.mAnimHappy.activeSelf);
        Assert.True(Vector2.Distance(copy.transform.position, new Vector2(0.4f, 1.8f)) < 0.05f);
        // a big coin keeps it happy for 10 s; then the NPC comes back and the copy fades out
        Host.Execute("wait 12");
        Assert.False(copy);
        Host.Execute("wait 10");
        Assert.True(npc.modelIsReally);
        Assert.Empty(Engine.Exceptions);
    }

    static ToolInfo Tool(ToolsID id)
    {
        ToolInfo tool = new GameObject(id.ToString()).AddComponent<ToolInfo>();
        tool.toolId = id;
        return tool;
    }

    static NPCControl Copy() { return Global.NpcMgr.AddObjectForScene.Find(o => o != null && o.CompareTag("Enemy")).GetComponent<NPCControl>(); }

    [Fact]
    public void FlowerDazesTheNpcsThatSeeItForItsTime()
    {
        MainForm hud = Level();
        Put(new Vector2(-1f, 0.9f));
        NPCControl npc = Stand(NpcType.npc_Nor, new Vector2(1.4f, 2.2f));
        Host.Execute("wait 0.5");
        Global.SceneMgr.castItem(new Vector2(0.4f, 1.8f), Tool(ToolsID.flower));
        Host.Execute("wait 1");
        // landed in its view: a dazed copy stands in the NPC's place while the NPC itself hides
        NPCControl copy = Copy();
        Assert.Equal("Take mifeng", copy.mAnimNpc.playing);
        Assert.False(npc.modelIsReally);
        Host.Execute("wait 14");
        Assert.True(copy);
        // after TOOL_MAX_FLOWER_LAST_TIME the copy fades out and the NPC comes back
        Host.Execute("wait 4");
        Assert.False(copy);
        Assert.True(npc.modelIsReally);

        // seen now, the role sends a chaser, which the flower still lying there dazes at once
        Put(new Vector2(0.5f, 1.5f));
        // the role stands on the flower, which is not offered for pick-up
        Assert.False(hud.pickup.activeSelf);
        NPCControl chaser = Copy();
        Assert.Equal("mifeng", chaser.mAnimNpc.playing);
        Assert.False(chaser.m_isRunningUp);
        Assert.False(chaser.GetComponent<NPCRunUp>().enabled);
        Host.Execute("wait 2");
        Assert.Null(Harness.Form<FailedTipsForm>("FailedTipsForm"));
        Put(new Vector2(-2.5f, 0.9f));
        Host.Execute("wait 17");
        Assert.False(chaser);
        Assert.True(npc.modelIsReally);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void PotionHidesTheRoleFromNpcsAndANeedleFaintsThem()
    {
        Level();
        Put(new Vector2(-2.5f, 0.9f));
        Global.RoleMgr.UseToolsByKind(ToolsID.drug);
        NPCControl npc = Npc(new Vector2(1, 2.5f), new Vector2(2, 2.5f), new Vector2(2, 3));
        Put(new Vector2(0.5f, 2.4f));
        Host.Execute("wait 0.5");
        Assert.Empty(Global.NpcMgr.AddObjectForScene);
        Assert.False(Pause.isPause);

        Put(new Vector2(-2.5f, 0.9f));
        ToolInfo needle = new GameObject("needle").AddComponent<ToolInfo>();
        needle.toolId = ToolsID.tuding;
        Global.SceneMgr.castItem(new Vector2(1.8f, 2.5f), needle);
        Host.Execute("wait 2");
        // the NPC walked onto it: a fainting copy stands in its place and the needle is used up
        NPCControl copy = Global.NpcMgr.AddObjectForScene.Find(o => o.CompareTag("Enemy")).GetComponent<NPCControl>();
        Assert.Equal("Take faint", copy.mAnimNpc.playing);
        Assert.Null(Global.NpcMgr.AddObjectForScene.Find(o => o.name == "needle(Clone)"));
        Assert.False(npc.modelIsReally);
        // it lies 5 s, then fades out as the NPC comes back
        Host.Execute("wait 7");
        Assert.False(copy);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void DogGoesForAThrownBoneAndIsHappyForItsTime()
    {
        Level();
        Put(new Vector2(-1f, 0.9f));
        NPCControl dog = Stand(NpcType.npc_Dog, new Vector2(1.4f, 2.2f));
        Host.Execute("wait 0.5");
        Global.SceneMgr.castItem(new Vector2(0.4f, 1.8f), Tool(ToolsID.bone));
        Host.Execute("wait 3");
        // it doubts, runs to the bone and takes it; a bone counts as a middle coin: 6 s happy
        NPCControl copy = Copy();
        Assert.Null(Global.NpcMgr.AddObjectForScene.Find(o => o != null && o.name == "bone(Clone)"));
        Assert.True(copy.mAnimHappy.activeSelf);
        Assert.False(dog.modelIsReally);
        Host.Execute("wait 4.5");
        Assert.True(copy);
        Host.Execute("wait 5");
        Assert.False(copy);
        Assert.True(dog.modelIsReally);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void VertigoNailMakesAnNpcAHelperThatStopsAChaser()
    {
        Level();
        Put(new Vector2(-2.5f, 0.9f));
        NPCControl npc = Stand(NpcType.npc_Nor, new Vector2(1.4f, 2.2f));
        Global.SceneMgr.castItem(new Vector2(1.4f, 2.2f), Tool(ToolsID.duzhen));
        Host.Execute("wait 2");
        // hit, the NPC fades and a copy of it follows the role as its helper
        Assert.Null(Global.NpcMgr.AddObjectForScene.Find(o => o != null && o.name == "vertigoNail(Clone)"));
        GameObject helper = Assert.Single(Global.RoleMgr.npcHelpObj);
        Assert.Equal(1, helper.GetComponent<NPCRunUp>().RankForNail);
        Assert.False(npc.modelIsReally);
        Vector2 at = helper.transform.position;
        Host.Execute("wait 1");
        Assert.True(Vector2.Distance(helper.transform.position, at) > 1f);

        // a dog sees the role: the helper runs at its chaser and both leave
        NPCControl dog = Stand(NpcType.npc_Dog, new Vector2(-2.5f, 2.2f));
        Host.Execute("wait 0.2");
        Assert.True(helper.GetComponent<NPCRunUp>().isGoToFight);
        Host.Execute("wait 2.5");
        Assert.Empty(Global.RoleMgr.npcHelpObj);
        Assert.Null(Global.NpcMgr.AddObjectForScene.Find(o => o != null && o.CompareTag("Enemy")));
        Put(new Vector2(1, 0.4f));
        Host.Execute("wait 3");
        Assert.True(npc.modelIsReally);
        Assert.True(dog.modelIsReally);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void NpcPassingATelevisionWatchesItForItsTimeThenGoesBack()
    {
        Level();
        Put(new Vector2(-2.5f, 0.9f));
        GameObject tv = RoomObject("TV", new Vector2(2.6f, 2.5f), typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(NpcTelevision));
        tv.tag = "TV";
        tv.GetComponent<BoxCollider2D>().size = new Vector2(0.4f, 0.4f);
        tv.GetComponent<BoxCollider2D>().isTrigger = true;
        tv.GetComponent<Rigidbody2D>().isKinematic = true;
        NPCControl npc = Npc(new Vector2(1, 2.5f), new Vector2(2, 2.5f), new Vector2(2, 3));
        Host.Execute("wait 2");
        // from where it met the TV a copy walked up to watch it, its view off, while the NPC itself hides
        NPCControl copy = Copy();
        Assert.True(copy.isSeeTv);
        Assert.Equal(2.1f, copy.transform.position.x, 1);
        Assert.False(copy.npcView.activeSelf);
        Assert.False(npc.modelIsReally);
        Host.Execute("wait 46");
        Assert.True(copy);
        // after TV_LAST_TIME the copy fades out and the NPC comes back
        Host.Execute("wait 6");
        Assert.False(copy);
        Assert.True(npc.modelIsReally);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void DogBarksAtTheRoleThroughAWallAndAlertsTheRoom()
    {
        Level();
        Put(new Vector2(-2.5f, 0.9f));
        NPCControl dog = Stand(NpcType.npc_Dog, new Vector2(-2.5f, 2.2f));
        GameObject wall = RoomObject("wall", new Vector2(-2.5f, 1.4f), typeof(BoxCollider2D));
        wall.GetComponent<BoxCollider2D>().size = new Vector2(1, 0.1f);
        Host.Execute("wait 0.1");
        Put(new Vector2(-2.5f, 1.0f));
        // a barking copy stands in its place instead of a chaser
        NPCControl copy = Copy();
        Assert.Equal("stand shout", copy.mAnimNpc.playing);
        Assert.False(copy.GetComponent<NPCRunUp>().isCanFollow);
        Assert.True(Global.RoleMgr.isDogFoundState);
        Host.Execute("wait 1.5");
        Assert.True(dog.npcViewLong.enabled);
        // out of its sight it stops, and the dog comes back
        Put(new Vector2(-2.5f, -1f));
        Assert.False(Global.RoleMgr.isDogFoundState);
        Host.Execute("wait 3");
        Assert.False(copy);
        Assert.True(dog.modelIsReally);
        Assert.Empty(Engine.Exceptions);
    }

    static MapEnterance Trigger(string name, Vector2 at, MapEnterance.type type, string aim, params System.Type[] more)
    {
        GameObject go = RoomObject(name, at, typeof(BoxCollider2D), typeof(MapEnterance), typeof(TriggarObject));
        go.GetComponent<BoxCollider2D>().isTrigger = true;
        foreach (System.Type t in more) go.AddComponent(t);
        MapEnterance me = go.GetComponent<MapEnterance>();
        me.eventType = type;
        me.aim = aim;
        return me;
    }

    [Fact]
    public void LockedDoorSlidesOpenOnATouchOnlyWithItsKey()
    {
        Level();
        MapEnterance me = Trigger("lockeddoor", new Vector2(-1, 1.6f), MapEnterance.type.锁门, "1-2", typeof(LockedDoor), typeof(AniDoor));
        me.NeedID = "key1";
        me.position = new Vector2(2, 3);
        Transform door2 = new GameObject("door2").transform;
        door2.parent = me.transform;
        door2.localPosition = Vector3.zero;
        LockedDoor door = me.GetComponent<LockedDoor>();

        Put(new Vector2(-1, 1.6f));
        Touch(new Vector2(-1, 1.6f));
        Host.Execute("wait 2.5");
        Assert.Equal(0, door.State);
        Assert.Equal(0f, door2.localPosition.y);

        Global.CRole.AddKey(1);
        Put(new Vector2(1, 0.6f));
        Put(new Vector2(-1, 1.6f));
        Touch(new Vector2(-1, 1.6f));
        // the panel slides up 0.01 a frame for 142 frames, then the door is open for the level
        Host.Execute("wait 1");
        Assert.Equal(1, door.State);
        Assert.InRange(door2.localPosition.y, 0.55f, 0.65f);
        Assert.False(Global.CRole.DoorUnlocked("1-2"));
        // touched again while it opens, it goes on opening
        Touch(new Vector2(-1, 1.6f));
        Host.Execute("wait 1.5");
        Assert.Equal(2, door.State);
        Assert.Equal(1.42f, door2.localPosition.y, 3);
        Assert.True(Global.CRole.DoorUnlocked("1-2"));
        // walked into again, the open door takes the role to its room
        Put(new Vector2(1, 0.6f));
        Put(new Vector2(-1, 1.6f));
        Host.Execute("wait 1");
        Assert.Equal("1-2", Global.SceneMgr.SceneNameNow);
        Assert.Equal(new Vector2(0.35f, 1f), Role);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void FakeDoorTellsTheRoleInItOfTheTrick()
    {
        Level();
        GameObject fake = RoomObject("fake", new Vector2(-1, 1.6f), typeof(BoxCollider2D), typeof(FakeDoor));
        fake.GetComponent<BoxCollider2D>().isTrigger = true;
        Touch(new Vector2(-1, 1.6f));
        Assert.Null(Harness.Form<TipsForm>("TipsForm"));
        Put(new Vector2(-1, 1.6f));
        Touch(new Vector2(-1, 1.6f));
        Host.Execute("wait 0.1");
        Assert.Equal("你被騙了,假門！", Harness.Form<TipsForm>("TipsForm").label.text);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TeleportTakesTheRoleToTheNextRoomAndAsksBeforeGoingBack()
    {
        Level();
        Trigger("teleport", new Vector2(-1, 1.6f), MapEnterance.type.传送门, "1-2").position = new Vector2(2, 3);
        Put(new Vector2(-1, 1.6f));
        Host.Execute("wait 1");
        Assert.Equal("1-2", Global.SceneMgr.SceneNameNow);
        Assert.Equal("1-1", Global.SceneMgr.LastRoomName);
        Assert.Equal(new Vector2(0.35f, 1.42f), Role);

        Trigger("back", new Vector2(-1.5f, 0.5f), MapEnterance.type.传送门, "1-1").position = new Vector2(1, 1);
        Put(new Vector2(-1.5f, 0.5f));
        Host.Execute("wait 0.1");
        Assert.Equal("您確定要返回？", Harness.Form<TipsForm>("TipsForm").label.text);
        Assert.True(Pause.isPause);
        Assert.Null(Host.Find("New joystick"));
        Host.Execute("click TipsForm OnClickNo");
        Assert.False(Pause.isPause);
        Assert.NotNull(Host.Find("New joystick"));
        Assert.Equal("1-2", Global.SceneMgr.SceneNameNow);

        Put(new Vector2(0.35f, 1.42f));
        Put(new Vector2(-1.5f, 0.5f));
        Host.Execute("click TipsForm OnClickOK");
        Host.Execute("wait 1");
        Assert.Equal("1-1", Global.SceneMgr.SceneNameNow);
        Assert.Equal("1-2", Global.SceneMgr.LastRoomName);
        Assert.False(Pause.isPause);
        Assert.Equal(new Vector2(0, 0.82f), Role);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void DoorOpensWithItsKeyAndTakesTheRoleToTheNextRoom()
    {
        Level();
        GameObject door = RoomObject("door", new Vector2(-1, 1.6f), typeof(AniDoor), typeof(MapEnterance), typeof(TriggarObject));
        MapEnterance me = door.GetComponent<MapEnterance>();
        me.eventType = MapEnterance.type.锁门;
        me.aim = "1-2";
        me.NeedID = "key1";
        me.position = new Vector2(2, 3);
        foreach (System.Type t in new[] { typeof(TouchDoor), typeof(ClickDoor), typeof(EnterDoor) })
        {
            GameObject part = new GameObject(t.Name);
            part.transform.parent = door.transform;
            part.transform.localPosition = t == typeof(EnterDoor) ? new Vector3(-1, 0, 0) : Vector3.zero;
            part.AddComponent<BoxCollider2D>().isTrigger = true;
            part.AddComponent(t);
            t.GetField("target").SetValue(part.GetComponent(t), door);
        }
        GameObject role = Global.RoleMgr.RoleModel;

        Put(new Vector2(-1, 1.6f));
        door.transform.FindChild("ClickDoor").SendMessage("OnMouseDown");
        Host.Execute("wait 0.1");
        Assert.NotNull(Harness.Form<TipsForm>("TipsForm"));
        Assert.False(Global.CRole.DoorUnlocked("1-2"));

        Global.CRole.AddKey(1);
        Put(new Vector2(1, 0.6f));
        Put(new Vector2(-1, 1.6f));
        door.transform.FindChild("ClickDoor").SendMessage("OnMouseDown");
        Assert.True(Global.CRole.DoorUnlocked("1-2"));
        Put(new Vector2(-2, 1.6f));
        Host.Execute("wait 3");
        // a room of the same level: the role stays, at the door's cell, and nothing of a new level starts
        Assert.Equal("1-2", Global.SceneMgr.SceneNameNow);
        Assert.Equal("1-1", Global.SceneMgr.LastRoomName);
        Assert.Same(role, Global.RoleMgr.RoleModel);
        Assert.Equal(new Vector2(0.35f, 1f), Role);
        Assert.Null(Harness.Form<GoodsForm>("GoodsForm"));
        Assert.True(Global.CRole.KeyExist("key1"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void HiddenTreasureAwardIsSavedForItsLevel()
    {
        Level();
        RAwardData odds = Global.ReadFormDataMgr.GetAwardDataByLevelID(1);
        int[] before = { Global.DataMgr.IM.GetItmeValue(odds.AwardId1), Global.DataMgr.IM.GetItmeValue(odds.AwardId2), Global.DataMgr.IM.GetItmeValue(odds.AwardId3) };
        GameObject treasure = RoomObject("treasure", new Vector2(-1, 2), typeof(PolygonCollider2D), typeof(MapEnterance), typeof(TriggarObject));
        treasure.tag = "HiddenTreasures";
        treasure.GetComponent<PolygonCollider2D>().isTrigger = true;
        treasure.GetComponent<MapEnterance>().eventType = MapEnterance.type.隐藏物品;
        treasure.GetComponent<MapEnterance>().aim = "1-3";

        Touch(new Vector2(-1, 2));
        Assert.True(treasure.activeSelf);
        Put(new Vector2(-1, 2));
        Touch(new Vector2(-1, 2));
        Assert.False(treasure.activeSelf);
        Assert.Single(Global.RoleMgr.AwardList);
        int id = (int)Global.RoleMgr.AwardList[0];
        int k = id == odds.AwardId1 ? 0 : id == odds.AwardId2 ? 1 : 2;
        Assert.Equal(before[k] + 1, Global.DataMgr.IM.GetItmeValue(id));
        Assert.Equal(1, Global.DataMgr.GetSavedData().LData[0].HideItem[2]);
        Application.Quit();

        Harness.Restart();
        Assert.Equal(1, Global.DataMgr.GetSavedData().LData[0].HideItem[2]);
        GameObject found = new GameObject("found"), other = new GameObject("other");
        found.AddComponent<ShowInScene>().id = "1-3";
        other.AddComponent<ShowInScene>().id = "10-3";
        Engine.Step(0.1f);
        Assert.False(found.activeSelf);
        Assert.True(other.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    static GameObject Chest()
    {
        GameObject exit = RoomObject("ExitDoor", new Vector2(2, 1));
        foreach (string n in new[] { "door1", "door2" }) { GameObject d = new GameObject(n); d.transform.parent = exit.transform; }
        exit.transform.FindChild("door2").gameObject.SetActive(false);
        GameObject chest = RoomObject("Chest", new Vector2(-1, 2), typeof(PolygonCollider2D), typeof(MapEnterance), typeof(TriggarObject), typeof(SendMySelf));
        chest.GetComponent<PolygonCollider2D>().isTrigger = true;
        chest.GetComponent<MapEnterance>().eventType = MapEnterance.type.宝箱;
        Put(new Vector2(-1, 2));
        // the player taps the chest (Unity's touch on a collider: OnMouseDown)
        Touch(new Vector2(-1, 2));
        Host.Execute("wait 0.2");
        return chest;
    }

    [Fact]
    public void StealIsWonByDraggingTheChestToTheGoal()
    {
        Level();
        GameObject chest = Chest();
        StealForm form = Harness.Form<StealForm>("StealForm");
        Assert.True(Pause.isStop);
        Transform box = form.stealstage.chest.transform;
        // dragged across the stage's hazard, the chest goes back to its start
        box.localPosition = new Vector3(0, 2, 0);
        Host.Execute("wait 0.1");
        Assert.Equal(new Vector3(-2, 0, 0), box.localPosition);
        Host.Execute("drag chest 4 0 1");

        Assert.Null(Harness.Form<StealForm>("StealForm"));
        Assert.False(Pause.isStop);
        Assert.True(Global.CRole.isPassSteal);
        Assert.True(Global.RoleMgr.isGetFinalTreasure);
        Assert.Equal(1, Global.DataMgr.GetSavedData().LData[0].BaoWu);
        Assert.False(chest.activeSelf);
        Assert.True(Global.CRole.Passed);
        Assert.True(GameObject.Find("ExitDoor").transform.FindChild("door2").gameObject.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void StealIsLostWhenTheCountdownRunsOut()
    {
        Level();
        GameObject chest = Chest();
        // eight ticks of 0.2 + 0.5 + 0.3 s, and the ninth ends the game as it shows
        Host.Execute("wait 7.8");
        Assert.NotNull(Harness.Form<StealForm>("StealForm"));
        Host.Execute("wait 0.5");
        Assert.Null(Harness.Form<StealForm>("StealForm"));
        Assert.False(Pause.isStop);
        Assert.False(Global.CRole.isPassSteal);
        Assert.False(Global.RoleMgr.isGetFinalTreasure);
        Assert.True(chest.activeSelf);
        Assert.Equal(0, Global.DataMgr.GetSavedData().LData[0].BaoWu);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void PinchShowsTheWholeMapAndATouchGoesBack()
    {
        Level();
        Camera cam = Camera.main;
        Main main = cam.GetComponent<Main>();
        // with throwing allowed (as MainForm.ThrowTools allows it) and the joystick hidden, the view stays and
        // items can still be thrown
        main.isCanClick = true;
        Global.EasyTouchFormMgr.CloseNewjoystick();
        Host.Execute("pinch in");
        Assert.Equal(3f, cam.orthographicSize);
        Assert.True(main.isCanClick);
        Global.EasyTouchFormMgr.OpenNewjoystick();
        Host.Execute("pinch in");
        Assert.Equal(6f, cam.orthographicSize);
        Assert.Equal(new Vector2(CameraData.mapOffsetX, CameraData.mapHeight / 2), (Vector2)cam.transform.position);
        Assert.False(Global.EasyTouchFormMgr.etf.transform.FindChild("New joystick").gameObject.activeSelf);
        Host.Execute("wait 1.1");
        Host.Execute("touch 400 240");
        Assert.Equal(3f, cam.orthographicSize);
        Assert.True(Global.EasyTouchFormMgr.etf.transform.FindChild("New joystick").gameObject.activeSelf);
        // the view follows the role but stops at the map's edge
        Host.Execute("joystick 1 -1 3");
        Assert.Equal(CameraData.mapWidth / 2 + CameraData.mapOffsetX - 4.7619047f, cam.transform.position.x, 3);
        Assert.Equal(3.2432432f, cam.transform.position.y, 3);
        Assert.Empty(Engine.Exceptions);
    }
}
