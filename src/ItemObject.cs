using UnityEngine;

/// <summary>
/// Flight of a thrown item, added by SceneManager.castItem. The item arcs from the role to the aim
/// and, once it lands, takes the tag that NPCs react to and can be picked up again.
/// </summary>
public class ItemObject : MonoBehaviour
{
    private const float ARC_HEIGHT = 0.5f;                                                  //飞行弧线的高度
    private Vector3 m_from;
    private Vector3 m_to;
    private ToolsID m_toolId;
    private float m_flyTime;
    private float m_duration;
    private bool m_isFlying;

    /// <summary>
    /// Starts the flight at RoleMgr.speedForNail units a second; the role faces the aim and plays
    /// its throw.
    /// </summary>
    public void fly(Vector3 from, Vector3 to, ToolInfo info)
    {
        m_from = from;
        m_to = to;
        m_toolId = info.toolId;
        m_flyTime = 0f;
        m_duration = Vector2.Distance(from, to) / Global.RoleMgr.speedForNail;
        m_isFlying = true;
        // Out of reach while in the air: no NPC sees it and it cannot be picked up.
        collider2D.enabled = false;
        transform.position = from;

        PickUpItem pick = GetComponent<PickUpItem>();
        if (pick != null)
        {
            switch (info.toolId)
            {
                case ToolsID.money1: pick.type = PickUpItem.toolsType.money1; break;
                case ToolsID.money2: pick.type = PickUpItem.toolsType.money2; break;
                case ToolsID.money3: pick.type = PickUpItem.toolsType.money3; break;
                case ToolsID.bone: pick.type = PickUpItem.toolsType.bone; break;
                case ToolsID.duzhen: pick.type = PickUpItem.toolsType.vertigoNail; break;
                case ToolsID.tuding: pick.type = PickUpItem.toolsType.needle; break;
                case ToolsID.flower: pick.type = PickUpItem.toolsType.flower; break;
                case ToolsID.drug: pick.type = PickUpItem.toolsType.drug; break;
                case ToolsID.powder: pick.type = PickUpItem.toolsType.powderBox; break;
            }
        }
        Global.RoleMgr.ThrowMoney(to);
    }

    void Update()
    {
        if (!m_isFlying)
        {
            return;
        }
        m_flyTime += Time.deltaTime;
        float t = m_duration > 0f ? Mathf.Clamp01(m_flyTime / m_duration) : 1f;
        // Straight from start to aim, lifted by a parabola that is highest halfway.
        Vector3 pos = Vector3.Lerp(m_from, m_to, t) + Vector3.up * (ARC_HEIGHT * 4f * t * (1f - t));
        transform.position = new Vector3(pos.x, pos.y, Global.SceneMgr.getMapZ(pos.x, pos.y));
        if (t >= 1f)
        {
            Land();
        }
    }

    private void Land()
    {
        m_isFlying = false;
        switch (m_toolId)
        {
            case ToolsID.money1:
            case ToolsID.money2:
            case ToolsID.money3:
                gameObject.tag = "Money";
                break;
            case ToolsID.bone:
                gameObject.tag = "Bone";
                break;
            case ToolsID.tuding:
                gameObject.tag = "Needle";
                break;
            case ToolsID.duzhen:
                gameObject.tag = "VertigoNail";
                break;
        }
        collider2D.enabled = true;
    }
}
