/*
 * Controls a key-locked animated door. SetClick arms it when the player is near, and OpenDoor
 * checks keys and either shows a one-time tip or plays the opening and records the unlock. Telport
 * then loads the entrance's target scene once m_State is 1. The tip flag resets only through the
 * dialog's OnClickYes callback, which is called by name.
 */
using UnityEngine;

public class AniDoor : MonoBehaviour {
    
    private int m_State;
    private  bool m_CanClick;

    private GameObject area;
    private GameObject effect;

    private Animator m_Animator;
    private PolygonCollider2D m_Colli;
    private MapEnterance ME;//是否为传送门

    private bool m_Init;
    private int m_RunningTime;//计时器

    //打开门锁提示
    private bool isOpenTips;

    MapEnterance temp;

    void Awark()
    {
    }

	void Start ()
    {
        Init();
	}

    //初始化方法
    public void Init()
    {
        if(m_Init){return;}

        m_Init = true;

        // Needs children named Effect (with the Animator) and Area2 (with the polygon collider);
        // if either is missing, setup stops early.
        Transform effectTransform = transform.FindChild("Effect");
        if(effectTransform == null){return;}
        effect = effectTransform.gameObject;
        
        if(effect == null){return;}

        Transform areaTransform = transform.FindChild("Area2");

        if(areaTransform == null){return;}

        area = areaTransform.gameObject;

        if(area == null){return;}

        m_Animator = effect.GetComponent<Animator>();
        m_Colli = area.GetComponent<PolygonCollider2D>();

        if(m_Animator != null)
        {
            // Starts with switch at 2 and half speed; OpenDoor later sets switch to 1 to play the
            // opening.
            m_Animator.SetInteger("switch", 2);
            m_Animator.speed = 0.5f;
        }
    }

	void Update ()
    {
    }

    //开门
    public void OpenDoor()
    {
        // Only a closed door with the player in range (m_CanClick, set through SetClick) reacts.
        if(m_State != 0){return;}

        if(!m_CanClick){return;}

        //传送门
        if(ME == null)
        {
            if (!isOpenTips)
            {
                Global.TipsFormMgr.OpenForm(gameObject, "需要鑰匙哦！", false, "確定", "OnClickYes", "取消", "OnClickNo");
                isOpenTips = true;
                //文字提示音效
                Global.audioMgr.PlayAudio("open_errordoor", true);
            }
            return;
        }

        // The door opens only if the player holds the key matching ME.NeedID; otherwise the tip
        // text depends on whether the player holds some other key.
        if(!Global.CRole.KeyExist(ME.NeedID))
        {
            if (isOpenTips) return;

            if (Global.CRole.isHaveKey())
            {
                Global.TipsFormMgr.OpenForm(gameObject, "打不開,換把鑰匙再試試", false, "確定", "OnClickYes", "取消", "OnClickNo");
            }
            else
            {
                Global.TipsFormMgr.OpenForm(gameObject, "需要鑰匙哦！", false, "確定", "OnClickYes", "取消", "OnClickNo");
            }

            isOpenTips = true;
            //文字提示音效
            Global.audioMgr.PlayAudio("open_errordoor", true);
            return;
        }

        m_State = 1;

        if(m_Animator != null)
        {
            m_Animator.enabled = true;
            m_Animator.SetInteger("switch", 1);
            //门开启音效
            Global.audioMgr.PlayAudio("open_door", true);
        }

        if(m_Colli != null)
        {
            // Disables the Area2 polygon collider so it no longer takes part in collisions.
            m_Colli.enabled = false;
        }

        //记录门状态
        Global.CRole.AddUnLockedDoor(ME.aim);
    }

    /// <summary>
    /// Called by name from the tips dialog; lets the next failed attempt show a tip again.
    /// </summary>
    private void OnClickYes()
    {
        isOpenTips = false;
    }

    //传送
    public void Telport()
    {
        if(m_State != 1){return;}

        if(ME!=null)
        {
            //是否为最后一个房间
            if (ME.aim == Global.SceneMgr.LastRoomName)
            {
                Global.EasyTouchFormMgr.CloseForm();
                Global.RoleMgr.roleControl.rigidbody2D.velocity = Vector2.zero;
                Global.RoleMgr.roleControl.roleAnim.Play("role_stand");

                Pause.isPause = true;
                Global.TipsFormMgr.OpenForm(gameObject, "您確定要返回？", true, "確定", "OnClickYes2", "取消", "OnClickNo2");
            }
            else
            {
                // Saved before loading, so a later door aiming back here triggers the confirmation
                // branch.
                Global.SceneMgr.LastRoomName = Global.SceneMgr.SceneNameNow;
                // Converts the entrance's grid cell to a local position on an isometric layout:
                // cell (3,1) gives x = -BlockWidth/100 and y = BlockHeight/50.
                float x = -(SceneManager.BlockWidth / 2f) * (ME.position.x - ME.position.y) / 100f;
                float y = (SceneManager.BlockHeight / 2f) * (ME.position.y + ME.position.x) / 100f;
                Global.SceneMgr.SceneInit(ME.aim, new Vector3(x, y, 0f), false);
                Global.RoleMgr.RoleModel.transform.localPosition = new Vector3(x, y, 0f);
            }
        }
    }

    private void OnClickYes2()
    {
        Global.SceneMgr.LastRoomName = Global.SceneMgr.SceneNameNow;
        float x = -(SceneManager.BlockWidth / 2f) * (ME.position.x - ME.position.y) / 100f;
        float y = (SceneManager.BlockHeight / 2f) * (ME.position.y + ME.position.x) / 100f;
        Global.SceneMgr.SceneInit(ME.aim, new Vector3(x, y, 0f), false);
        Global.RoleMgr.RoleModel.transform.localPosition = new Vector3(x, y, 0f);
    }

    private void OnClickNo2()
    {
        Pause.isPause = false;
        Global.EasyTouchFormMgr.OpenForm(false);
    }

    //设置状态
    public void SetState(int state)
    {
        m_State = state;
    }

    //设置能不能点击
    public void SetClick(bool can, MapEnterance me)
    {
        // Called by TouchDoor with true and the entrance on trigger enter, and with false and null
        // on exit.
        ME = me;
        m_CanClick = can;
    }
}
