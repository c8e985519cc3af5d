/*
 * A lazily created single MapManager hands out MapData records. A MapData holds a map's id, size,
 * tile grid, NPC list and their positions and directions, and the player's position and direction.
 * getMapDataByID only sets the id, so every other field keeps its default (null or false) until a
 * caller assigns it.
 */
using UnityEngine;

public class MapManager
{
    private static MapManager m_mapManager;
    private ushort currentId;

    #region Constructor

    /// <summary>
    /// Private, so the getMapMgr property is the only way to get an instance.
    /// </summary>
    private MapManager()
    {
    }

    public static MapManager getMapMgr
    {
        get
        {
            // The instance is created on first access and then reused by every later call.
            if (m_mapManager == null)
            {
                m_mapManager = new MapManager();
            }
            return m_mapManager;
        }
    }

    #endregion


    /// <summary>
    /// A new object is built on each call, so two calls with the same id return two distinct
    /// instances that share no data.
    /// </summary>
    public MapData getMapDataByID(string id)
    {
        MapData mapData = new MapData();
        mapData.MapId = id;
        return mapData;
    }
}

public class MapData
{
    private string mapId;
    private ushort[] size;
    private bool isInited;
    private ushort[,] map;
    private byte[] npc;
    private PosisionInMap[] npcPosition;
    private PosisionInMap[] npcDirection;
    private PosisionInMap playerPosition;
    private PosisionInMap playerDirection;

    public MapData()
    {
    }

    public string MapId
    {
        get { return mapId; }
        set { mapId = value; }
    }

    public ushort[] Size
    {
        get { return size; }
        set { size = value; }
    }

    public bool IsInited
    {
        get { return isInited; }
        set { isInited = value; }
    }

    public ushort[,] Map
    {
        get { return map; }
        set { map = value; }
    }

    public byte[] Npc
    {
        get { return npc; }
        set { npc = value; }
    }

    public PosisionInMap[] NpcPosition
    {
        get { return npcPosition; }
        set { npcPosition = value; }
    }

    public PosisionInMap[] NpcDirection
    {
        get { return npcDirection; }
        set { npcDirection = value; }
    }

    public PosisionInMap PlayerPosition
    {
        get { return playerPosition; }
        set { playerPosition = value; }
    }

    public PosisionInMap PlayerDirection
    {
        get { return playerDirection; }
        set { playerDirection = value; }
    }
}
