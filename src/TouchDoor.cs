/*
 * Arms the target's AniDoor while a roleWall collider is inside this trigger: entering passes the
 * target's MapEnterance with clicking enabled, and leaving disables clicking. Both components are
 * fetched from target once and cached.
 */
using UnityEngine;

public class TouchDoor : MonoBehaviour {

    public GameObject target;
    private AniDoor m_AniDoor;
    private MapEnterance ME;

    void Start ()
    {}

    void Update ()
    {  }

    //碰撞体
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag != "roleWall")  return;
        ClickDoor();
    }
    
    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag != "roleWall") return;
        if (m_AniDoor == null)
        {
            m_AniDoor = target.GetComponent<AniDoor>();
        }

        if (m_AniDoor != null)
        {
            // Passing null also clears AniDoor's entrance, so OpenDoor has no key data until the
            // next enter.
            m_AniDoor.SetClick(false, null);
        }
    }

    //是否可以打开
    public void ClickDoor()
    {
        if (m_AniDoor == null)
        {
            m_AniDoor = target.GetComponent<AniDoor>();
        }

        if (ME == null)
        {
            ME = target.GetComponent<MapEnterance>();
        }

        if (m_AniDoor != null)
        {
            m_AniDoor.SetClick(true, ME);
        }
    }
}
