using UnityEngine;
using CStructs;

/// <summary>
/// Moves an NPC after the role. RunUp(rank) starts it: 0 makes a nailed NPC the role's helper, 100
/// a chaser on its own, and i + 1 a chaser that helper i (RoleMgr.npcHelpObj[i]) runs to meet, after
/// which both leave. A chaser follows the role's recent positions (RoleMgr.rolePath) at RunSpeed and
/// catches the role on contact. When the role is out of sight it stands and looks around
/// (ViewShake) and gives up once shakeTime runs out, its original NPC coming back.
/// </summary>
public class NPCRunUp : MonoBehaviour
{
    public float RunSpeed;                                                                  //追逐速度（单位/秒）
    [HideInInspector]
    public int RankForNail;                                                                 //帮手序号（从1开始）
    [HideInInspector]
    public NPCControl npcControl;                                                           //本体
    [HideInInspector]
    public NpcTypeDetailInfo npcTypeInfo;                                                   //本体的类型信息
    [HideInInspector]
    public bool isGoToFight;                                                                //帮手是否已被派去拦截
    [HideInInspector]
    public bool isCanFollow;                                                                //是否正在跟随主角
    [HideInInspector]
    public int shakeTime;                                                                   //视野左右张望的剩余次数
    [HideInInspector]
    public TweenRotation viewshakeR;                                                        //张望时视野的TweenRotation

    private const int CHASE_ALONE = 100;                                                    //没有帮手拦截的追逐者
    private const float VIEW_DISTANCE = 3f;                                                 //看得到主角的距离，与视线射线同长
    private const float SHAKE_STEP = 0.5f;                                                  //张望一次的时间
    private const float SHAKE_ANGLE = 30f;                                                  //张望的角度
    private const float MEET_DISTANCE = 0.3f;                                               //帮手与追逐者相遇的距离
    private const float ARRIVE_DISTANCE = 0.05f;                                            //到达路径点的距离
    private const int HELPER_GAP = 2;                                                       //帮手之间相隔的路径点数
    private int m_rank = -1;                                                                //-1 未启动
    private NPCControl m_self;
    private Vector2 m_target;                                                               //正在前往的路径点
    private NPCRunUp m_fightTarget;                                                         //帮手要拦截的追逐者
    private GameObject m_view;
    private float m_shakeClock;
    private float m_viewAngle;
    private bool m_shakeLeft;

    public void RunUp(int rank)
    {
        m_rank = rank;
        m_self = GetComponent<NPCControl>();
        isCanFollow = true;
        m_target = NearestPathPoint();
        PlayRun();
        if (rank == 0)
        {
            return;
        }
        if (rank != CHASE_ALONE && rank <= Global.RoleMgr.npcHelpObj.Count)
        {
            Global.RoleMgr.npcHelpObj[rank - 1].GetComponent<NPCRunUp>().m_fightTarget = this;
        }
        // A dog does not catch: it follows the role, keeping the room alerted until it is removed.
        if (m_self.npcType == NpcType.npc_Dog)
        {
            m_self.isDogFollowRole = true;
            Global.RoleMgr.isDogFoundState = true;
        }
    }

    /// <summary>
    /// Starts looking around with view: it swings left and right, one swing per SHAKE_STEP, while
    /// shakeTime (set by the caller) lasts.
    /// </summary>
    public void ViewShake(GameObject view)
    {
        m_view = view;
        m_viewAngle = view.transform.localEulerAngles.z;
        m_shakeClock = SHAKE_STEP;
        if (m_rank < 0)
        {
            m_rank = CHASE_ALONE;
            m_self = GetComponent<NPCControl>();
        }
        isCanFollow = false;
        m_self.mAnimNpc.Play("Take stand");
    }

    void Update()
    {
        if (Pause.isStop || m_rank < 0)
        {
            return;
        }
        if (shakeTime > 0)
        {
            LookAround();
        }
        else if (m_rank == 0)
        {
            Help();
        }
        else if (isCanFollow)
        {
            Chase();
        }
    }

    private void Chase()
    {
        Vector2 role = new Vector2(Global.CRole.PlayerPosX, Global.CRole.PlayerPosY);
        if (!CanSeeRole())
        {
            ViewShake(m_self.npcView);
            shakeTime = (int)(ConstPreference.NPC_MOVE_PAUSE_TIME / SHAKE_STEP);
            return;
        }
        // Point by point along the role's path; off it or past its last point, straight at the role.
        int index = Global.RoleMgr.rolePath.IndexOf(m_target);
        if (index < 0)
        {
            m_target = role;
        }
        else if (Vector2.Distance(transform.position, m_target) <= ARRIVE_DISTANCE)
        {
            m_target = index + 1 < Global.RoleMgr.rolePath.Count ? Global.RoleMgr.rolePath[index + 1] : role;
        }
        MoveTo(m_target);
    }

    /// <summary>
    /// A helper walks behind the role, RankForNail places back along its path, until a chaser is
    /// paired with it; then it runs at that chaser and both leave when they meet.
    /// </summary>
    private void Help()
    {
        if (isGoToFight && (m_fightTarget == null || !m_fightTarget.enabled))
        {
            // The chaser left or is busy with an item: back to following the role.
            isGoToFight = false;
            m_fightTarget = null;
        }
        if (m_fightTarget != null)
        {
            if (Vector2.Distance(transform.position, m_fightTarget.transform.position) <= MEET_DISTANCE)
            {
                Global.RoleMgr.npcHelpObj.Remove(gameObject);
                m_fightTarget.Leave();
                Leave();
                return;
            }
            MoveTo(m_fightTarget.transform.position);
            return;
        }
        int count = Global.RoleMgr.rolePath.Count;
        if (count == 0)
        {
            return;
        }
        Vector2 place = Global.RoleMgr.rolePath[Mathf.Max(0, count - 1 - RankForNail * HELPER_GAP)];
        if (Vector2.Distance(transform.position, place) > ARRIVE_DISTANCE)
        {
            MoveTo(place);
        }
    }

    private void LookAround()
    {
        m_shakeClock += Time.deltaTime;
        if (m_shakeClock < SHAKE_STEP)
        {
            return;
        }
        m_shakeClock = 0f;
        shakeTime--;
        if (CanSeeRole())
        {
            // Found again: the chase goes on from the role's current position.
            shakeTime = 0;
            if (viewshakeR != null)
            {
                viewshakeR.enabled = false;
            }
            isCanFollow = true;
            m_target = NearestPathPoint();
            PlayRun();
            return;
        }
        if (shakeTime == 0)
        {
            Leave();
            return;
        }
        float side = m_shakeLeft ? SHAKE_ANGLE : -SHAKE_ANGLE;
        m_shakeLeft = !m_shakeLeft;
        viewshakeR = UITweener.Begin<TweenRotation>(m_view, SHAKE_STEP);
        viewshakeR.from = new Vector3(0, 0, m_view.transform.localEulerAngles.z);
        viewshakeR.to = new Vector3(0, 0, m_viewAngle + side);
        viewshakeR.duration = SHAKE_STEP;
        viewshakeR.Play();
    }

    /// <summary>
    /// The role is close enough and not hidden by an item that works on this NPC.
    /// </summary>
    private bool CanSeeRole()
    {
        NpcTypeDetailInfo.ToolsEffect tools = m_self.npcTypeInfo.npcToolsType;
        if (!Global.RoleMgr.isCanPowderNext && tools.isPretendEffective) return false;
        if (!Global.RoleMgr.isCanDrugNext && tools.isMedicineEffective) return false;
        return Vector2.Distance(transform.position, new Vector2(Global.CRole.PlayerPosX, Global.CRole.PlayerPosY)) <= VIEW_DISTANCE;
    }

    private Vector2 NearestPathPoint()
    {
        Vector2 nearest = new Vector2(Global.CRole.PlayerPosX, Global.CRole.PlayerPosY);
        float best = Vector2.Distance(transform.position, nearest);
        foreach (Vector2 p in Global.RoleMgr.rolePath)
        {
            float d = Vector2.Distance(transform.position, p);
            if (d < best)
            {
                best = d;
                nearest = p;
            }
        }
        return nearest;
    }

    /// <summary>
    /// One frame's step toward target, facing it as the patrol does (clockwise from +Y).
    /// </summary>
    private void MoveTo(Vector2 target)
    {
        Vector2 pos = transform.position;
        Vector2 next = Vector2.MoveTowards(pos, target, RunSpeed * Time.deltaTime);
        transform.position = new Vector3(next.x, next.y, transform.position.z);
        Vector2 dir = target - pos;
        if (dir == Vector2.zero)
        {
            return;
        }
        float angle = Vector3.Angle(Vector3.up, new Vector3(dir.x, dir.y, 0));
        if (dir.x <= 0)
        {
            angle = 360f - angle;
        }
        m_self.model.transform.localRotation = Quaternion.Euler(new Vector3(0, angle, 0));
        m_self.npcView.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, angle));
    }

    private void PlayRun()
    {
        // As on its run to money (NPCControl.OneSecondLater), the dog uses its walk clip.
        m_self.mAnimNpc.Play(m_self.npcType == NpcType.npc_Dog ? "Take walk" : "Take run");
    }

    /// <summary>
    /// Ends the run: the original NPC comes back and this one fades out and is removed.
    /// </summary>
    private void Leave()
    {
        m_rank = -1;
        isCanFollow = false;
        enabled = false;
        if (npcControl != null && npcControl != m_self)
        {
            npcControl.MakeNPCAppear(true);
        }
        m_self.MakeNPCMiss();
    }

    /// <summary>
    /// A chaser catches the role on contact, as a patrolling NPC does: not a dog or a robot, and not
    /// while an item that works on it hides the role.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (m_rank <= 0 || !enabled || !isCanFollow)
        {
            return;
        }
        NpcTypeDetailInfo.ToolsEffect tools = m_self.npcTypeInfo.npcToolsType;
        if (!Global.RoleMgr.isCanDrugNext && tools.isMedicineEffective) return;
        if (other.CompareTag("Role"))
        {
            if (!Global.RoleMgr.isCanPowderNext && tools.isPretendEffective) return;
            if (m_self.npcType == NpcType.npc_Dog || m_self.npcType == NpcType.npc_Robot) return;
            Global.FailedTipsMgr.OpenForm();
        }
        else if (other.CompareTag("Box") && tools.isBoxEffective)
        {
            Global.RoleMgr.useBoxLastTime = 0;
            Global.FailedTipsMgr.OpenForm();
        }
    }
}
