using UnityEngine;

/// <summary>
/// Sits on an NPC's view collider (tag "View") and hands what enters, stays in or leaves the view
/// to the NPC's ViewOnTrigger methods.
/// </summary>
public class NpcViewTrigger : MonoBehaviour
{
    [HideInInspector]
    public NPCControl npcCon;                                                               //视野所属的NPC

    /// <summary>
    /// The view is a child of the NPC's root, which carries NPCControl.
    /// </summary>
    void Awake()
    {
        npcCon = transform.parent.GetComponent<NPCControl>();
    }

    public void PlayDoubtAnim(bool isPlay)
    {
        npcCon.PlayDoubtAnim(isPlay);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        npcCon.SendMessage("ViewOnTriggerEnter2D", other, SendMessageOptions.DontRequireReceiver);
    }

    void OnTriggerStay2D(Collider2D other)
    {
        npcCon.SendMessage("ViewOnTriggerStay2D", other, SendMessageOptions.DontRequireReceiver);
    }

    void OnTriggerExit2D(Collider2D other)
    {
        npcCon.SendMessage("ViewOnTriggerExit2D", other, SendMessageOptions.DontRequireReceiver);
    }
}
