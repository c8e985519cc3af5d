using UnityEngine;

/// <summary>
/// The claim record of a thrown coin or bone. NPCs that see it within the same doubt time share
/// it; otherwise the first NPC to decide claims it and later ones find it taken.
/// </summary>
public class CashForm : MonoBehaviour
{
    private const int CLAIMED = 10;                                                         //被一名NPC独占时viewCount的值
    [HideInInspector]
    public int viewCount;                                                                   //看到它的NPC数量
    [HideInInspector]
    public bool isBeFound;                                                                  //是否已被一名NPC认领
    [HideInInspector]
    public int NpcCount;                                                                    //共享时已到达的NPC数量

    /// <summary>
    /// Counts one more NPC that saw the item (toolName is the tag it reacted to). Once claimed,
    /// later sightings are not counted, so they do not turn into a shared sighting.
    /// </summary>
    public void RemoveFormer(string toolName)
    {
        if (viewCount != CLAIMED)
        {
            viewCount++;
        }
    }

    public void IsBeFound()
    {
        isBeFound = true;
        viewCount = CLAIMED;
    }

    /// <summary>
    /// The NPC going for the item gave it up, so any NPC may claim it again.
    /// </summary>
    public void ClearThisInfo()
    {
        isBeFound = false;
        viewCount = 0;
        NpcCount = 0;
    }

    /// <summary>
    /// A shared item is taken when every NPC that saw it together has reached it: each of them
    /// standing on it takes its part and is happy.
    /// </summary>
    void Update()
    {
        if (NpcCount == 0 || NpcCount < viewCount || viewCount == CLAIMED)
        {
            return;
        }
        NpcCount = 0;
        foreach (Collider2D c in Physics2D.OverlapPointAll(transform.position))
        {
            if (!c.CompareTag("Enemy"))
            {
                continue;
            }
            NPCControl npc = c.GetComponent<NPCControl>();
            if (npc != null && npc.seeMoneyTogether && !npc.isRunningToMoney)
            {
                npc.PickUpHappy(gameObject);
            }
        }
    }
}
