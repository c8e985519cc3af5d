using UnityEngine;

/// <summary>
/// Shared NPC state, reached through Global.CNPCMgr. Like CRole it derives from CPlayer, whose
/// PlayerDirection holds the heading of the NPC that turned last.
/// </summary>
public class CNPC : CPlayer
{
    /// <summary>
    /// Patrols run while this is set. A path with fewer than two points clears it for every NPC;
    /// drawing a room sets it again.
    /// </summary>
    public bool isMoving = true;

    /// <summary>
    /// Registers a copy just made of an NPC (a chaser, a TV watcher, a fainted or happy NPC) with
    /// the room's other runtime objects, so leaving the room removes it.
    /// </summary>
    public GameObject getNewModel(GameObject obj)
    {
        Global.NpcMgr.AddObjectForScene.Add(obj);
        return obj;
    }

    /// <summary>
    /// Map cell (j, i) to a local position, the placement CreateFloor gives the tile of that cell
    /// and the inverse of SceneManager.getVectorInMap(Vector2). For example, (8, 7) gives
    /// (-0.35, 3).
    /// </summary>
    public Vector2 GridToCoordinateXY(Vector2 grid)
    {
        return new Vector2(-(SceneManager.BlockWidth / 2f) * (grid.x - grid.y) / 100f,
                           SceneManager.BlockHeight / 2f * (grid.x + grid.y) / 100f);
    }
}
