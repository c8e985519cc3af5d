using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A TV in the room (tag "TV"). An NPC that walks into its trigger stops its patrol or chase, goes
/// to watch it for TV_LAST_TIME seconds and then goes back. Each NPC is drawn to it once.
/// </summary>
public class NpcTelevision : MonoBehaviour
{
    private const float WATCH_DISTANCE = 0.5f;                                              //观看位置到电视机的距离
    private List<NPCControl> m_watchers = new List<NPCControl>();                           //正在看电视的NPC

    void OnTriggerEnter2D(Collider2D other)
    {
        if (!other.CompareTag("Enemy"))
        {
            return;
        }
        NPCControl npc = other.GetComponent<NPCControl>();
        if (npc == null || npc.isSeeTV || npc.isSeeTv)
        {
            return;
        }
        // Only a patrolling NPC or a chaser is drawn away; SeeTVLater makes a watching copy of the
        // first and turns the second into the watcher.
        if (!(npc.modelIsReally && !npc.isNpcStopMoving) && !npc.m_isRunningUp)
        {
            return;
        }
        npc.TVObj = gameObject;
        npc.isSeeTV = true;
        m_watchers.Add(npc);
        // The NPC watches from its own side of the TV.
        Vector2 tv = transform.position;
        Vector2 side = (Vector2)other.transform.position - tv;
        npc.SeeTVLater(tv + side.normalized * WATCH_DISTANCE, tv);
        StartCoroutine(Watch(npc));
    }

    private IEnumerator Watch(NPCControl npc)
    {
        yield return new WaitForSeconds(ConstPreference.TV_LAST_TIME);
        if (m_watchers.Remove(npc) && npc != null)
        {
            npc.SeeTVOver();
        }
    }

    /// <summary>
    /// A watcher that was disturbed (it saw the role or an item) stops watching. npc is the
    /// watching copy, which is the NPC itself for a chaser or the copy its original made.
    /// </summary>
    public void RemoveNpc(GameObject npc)
    {
        m_watchers.RemoveAll(w => w == null || w.gameObject == npc || (w.npcControl != null && w.npcControl.gameObject == npc));
    }
}
