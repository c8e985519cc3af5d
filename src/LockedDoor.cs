/*
 * Runs a sliding locked door. A click while armed by SetClick moves m_State from 0 to 1, and
 * Update lifts the door2 child 0.01 per frame for 142 frames (1.42 in total). It then sets state
 * 2, records the unlock and disables the edge collider. SetState(2) jumps straight to the opened
 * pose with the same 1.42 offset, and Telport loads the target scene whenever clicking is enabled.
 */
using UnityEngine;

public class LockedDoor : MonoBehaviour
{
    //状态 （0被锁定中 1开启中 2开启状态 ）
    private int m_State;
    private int m_OpenTick;

    private bool m_CanClick;
    private MapEnterance m_Enterance;//是否为传送门

    private GameObject smalldoor;

    void Start ()
    {
        // The door2 child must exist, and SetState relies on this lookup having run first.
        smalldoor = transform.FindChild("door2").gameObject;
    }
	
	void Update ()
    {
	    if(m_State != 1){return;}
        m_OpenTick ++;
        smalldoor.transform.localPosition = new Vector3(smalldoor.transform.localPosition.x,
                                                        smalldoor.transform.localPosition.y + 0.01f,
                                                        smalldoor.transform.localPosition.z);
        //停止开启
        if(m_OpenTick >= 142)
        {
            m_State = 2;
            MapEnterance me = transform.GetComponent<MapEnterance>();
            if(me != null)
            {
                //记录门状态
                Global.CRole.AddUnLockedDoor(me.aim);
            }

            //位置碰撞消失
            if (m_Enterance != null)
            {
                EdgeCollider2D edge = transform.gameObject.GetComponent<EdgeCollider2D>();
                if (edge != null)
                {
                    edge.enabled = false;
                }
            }
        }
	}

    void OnGUI()
    {
        if(m_State != 1){return;}
    }

    //传送
    public void Telport()
    {
        if(!m_CanClick){return;}

        if(m_Enterance!=null)
        {
            float x = -(SceneManager.BlockWidth / 2f) * (m_Enterance.position.x - m_Enterance.position.y) / 100f;
            float y = (SceneManager.BlockHeight / 2f) * (m_Enterance.position.y + m_Enterance.position.x) / 100f;
            Global.SceneMgr.SceneInit(m_Enterance.aim, new Vector3(x, y, 0f));
            Global.RoleMgr.RoleModel.transform.localPosition = new Vector3(x, y, 0f);
        }
    }

    public void OnMouseDown()
    {
        if(!m_CanClick || m_State != 0){return;}
        m_State = 1;
        m_OpenTick = 0;
    }

    //设置状态
    public void SetState(int state)
    {
        m_State = state;
        if (state == 2)
        {
            // Adds to the current position, so calling this twice with 2 raises the door twice.
            smalldoor.transform.localPosition = new Vector3(smalldoor.transform.localPosition.x,
                                                            smalldoor.transform.localPosition.y + 1.42f,
                                                            smalldoor.transform.localPosition.z);
        }
    }

    //设置能不能点击
    public void SetClick(bool can, MapEnterance me)
    {
        m_Enterance = me;
        m_CanClick = can;
    }

    public int State
    {
        get{return m_State;}
    }
}
