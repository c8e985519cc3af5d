using UnityEngine;

/// <summary>
/// A map event trigger in a room: a teleport, a hidden item, a key, a chest, the exit, a locked
/// door or a tutorial spot. When the role's "roleWall" collider enters or leaves it, it sends the
/// event's message, with itself where the receiver takes it, to the TriggarObject on the same
/// object.
/// </summary>
public class MapEnterance : MonoBehaviour
{
    public enum type
    {
        传送门,       //teleport to room aim
        隐藏物品,     //hidden item, aim "L-N"
        钥匙,         //key, aim "key" + id
        宝箱,         //chest
        通过物品,     //pass item: no message
        出口,         //level exit
        锁门,         //locked door, opened with key NeedID
        新手引导,     //tutorial spot
    }

    public type eventType;                                                                  //事件类型
    public string aim;                                                                      //目标房间或物品编号
    public Vector2 position;                                                                //到达目标房间时的格子 (j, i)
    public string NeedID = "";                                                              //需要的钥匙

    /// <summary>
    /// Only a collider tagged "roleWall" triggers an event, and every other collider is ignored.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (!other.CompareTag("roleWall"))
        {
            return;
        }
        // SendMessage reaches every MonoBehaviour on this GameObject, and DontRequireReceiver
        // turns a missing handler into a silent no-op instead of an error.
        switch (eventType)
        {
            case type.传送门:
                SendMessage("teleport", this, SendMessageOptions.DontRequireReceiver);
                break;
            case type.隐藏物品:
                SendMessage("hideItem", this, SendMessageOptions.DontRequireReceiver);
                break;
            case type.钥匙:
                SendMessage("key", this, SendMessageOptions.DontRequireReceiver);
                break;
            case type.宝箱:
                SendMessage("chest", this, SendMessageOptions.DontRequireReceiver);
                break;
            case type.出口:
                // Unlike the other cases, this message and treasureGuide are sent without this.
                SendMessage("Export", SendMessageOptions.DontRequireReceiver);
                break;
            case type.锁门:
                SendMessage("lockeddoor", this, SendMessageOptions.DontRequireReceiver);
                break;
            case type.新手引导:
                SendMessage("treasureGuide", SendMessageOptions.DontRequireReceiver);
                break;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (!other.CompareTag("roleWall"))
        {
            return;
        }
        // Teleport and exit have no leave message; the other events pair with their enter message,
        // and only the locked door passes this when the role leaves.
        switch (eventType)
        {
            case type.隐藏物品:
                SendMessage("moveAway", SendMessageOptions.DontRequireReceiver);
                break;
            case type.钥匙:
                SendMessage("keyAway", SendMessageOptions.DontRequireReceiver);
                break;
            case type.宝箱:
                SendMessage("chestOff", SendMessageOptions.DontRequireReceiver);
                break;
            case type.锁门:
                SendMessage("lockedoorexit", this, SendMessageOptions.DontRequireReceiver);
                break;
            case type.新手引导:
                SendMessage("treasureGuideOff", SendMessageOptions.DontRequireReceiver);
                break;
        }
    }
}
